/*
 * Scrolls this object down each frame at two thirds of the shared stage speed, using the boosted
 * speed while the player speeds up.
 */
using UnityEngine;

[System.Serializable]
public class PlaneCar : MonoBehaviour {
	float speedStage;
	float speedStageUp;
	

	// Use this for initialization
	public virtual void Start () {
		speedStage = MainStage.speedStage;
		speedStageUp = MainStage.speedStageUp;
		
		
		

	}
	
	// Update is called once per frame
	public virtual void Update () {	
		stageMove();
		
	}
	public virtual void stageMove(){		
		if(PlayerMove.speedUp ==false){
			// At speedStage 2 that is about 1.33 units per second.
			transform.Translate(Vector3.down * (MainStage.speedStage/1.5f) *  Time.deltaTime);
		}else{
			transform.Translate(Vector3.down * (MainStage.speedStageUp/1.5f) *  Time.deltaTime);
		}
		
	
		
	}
}
