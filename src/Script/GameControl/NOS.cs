/*
 * Boost pickup placed in a lane at start; when the player touches its trigger, it sends TakeNOS to
 * the player and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class NOS : MonoBehaviour {
	/// <summary>
	/// Same lane x positions as the enemy cars.
	/// </summary>
	float[] posX = new float[]{-1.5f, 0, 1.5f};
	public movePos position;	
	public bool usePosition = true;
	public virtual void Start () {
		StartPosition();
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
		
	public virtual void OnTriggerEnter  (Collider  other ){
		if(other.tag == "Player"){
			other.gameObject.SendMessage("TakeNOS");
			Destroy(gameObject);
		}
	}	
	public virtual void StartPosition () {
		 // With usePosition off the pickup keeps its placed position and its parent.
		 if(usePosition ==true){
		 	if(position == movePos.L){
				float newValue =  posX[0];
				Vector3 newPosition = transform.position;
				newPosition.x = newValue;
				transform.position = newPosition;	
			}else if(position == movePos.M){
				float newValue =  posX[1];
				Vector3 newPosition = transform.position;
				newPosition.x = newValue;
				transform.position = newPosition;	
			}else if(position == movePos.R){
				float newValue =  posX[2];
				Vector3 newPosition = transform.position;
				newPosition.x = newValue;
				transform.position = newPosition;	
			} 
			// Detached and flattened onto z 0, as EnemyCar.StartPosition does.
			transform.parent =null;
		
			int newLayer = 0;
			Vector3 layerPosition = transform.position;
			layerPosition.z = newLayer;
			transform.position = layerPosition;
		}
	}
}
