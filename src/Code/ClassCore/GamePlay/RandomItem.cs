/*
 * On Start, optionally snaps this spawner to a lane x, detaches it and zeroes z, then creates one
 * random prefab from aj at its position.
 */
using UnityEngine;

[System.Serializable]
public class RandomItem : MonoBehaviour {
	
	/// <summary>
	/// The same x values as PlayerMove's three lanes.
	/// </summary>
	private float[] posX = new float[]{-1.5f, 0, 1.5f};
	public movePos position;
	public bool usePosition = true;
	
	public GameObject[]aj;

	public void Start () {
		StartPosition();
		MakeItem ();
	}

	public void MakeItem () {
		// aj needs at least one prefab; the clone's z is always 0.
		Instantiate(aj[Random.Range(0, aj.Length)], new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
	}
	
	public void StartPosition () {
		if(usePosition) {
			if(position == movePos.L) {
				float xDir = posX[0];
				Vector3 trans = transform.position;
				trans.x = xDir;
				transform.position = trans;
			}
			//center
			else if(position == movePos.M) {
				float xDir = posX[1];
				Vector3 trans = transform.position;
				trans.x = xDir;
				transform.position = trans;
			}
			//right
			else if(position == movePos.R) {
				float xDir = posX[2];
				Vector3 trans = transform.position;
				trans.x = xDir;
				transform.position = trans;
			}
			
			// The object keeps its world position but no longer moves or is destroyed with its
			// former parent.
			transform.parent = null;
			
			//put to z axis = 0
			int zDir = 0;
			Vector3 trans2 = transform.position;
			trans2.z = zDir;
			transform.position = trans2;
		}
	}
}
