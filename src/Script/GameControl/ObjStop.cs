/*
 * Stop obstacle that leaves its parent and moves onto z 0 on start.
 */
using UnityEngine;

[System.Serializable]
public class ObjStop : MonoBehaviour {

	
	public virtual void Start () {
		transform.parent =null;
		
		int newLayer = 0;
		Vector3 layerPosition = transform.position;
		layerPosition.z = newLayer;
		transform.position = layerPosition;
		
		// Heavy and slow to spin when hit.
		rigidbody.mass = 30;
		rigidbody.angularDrag =10;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
}
