/*
 * Lets a non-cop car react once to what its child trigger touches: another Enemy slows the parent
 * car to 2.5, and a Stop or Cone stops it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTrigger : MonoBehaviour {
	bool onEnter = true;
	public EnemyCar enemyCar;
	public virtual void Awake (){

		enemyCar =transform.parent.GetComponent("EnemyCar") as EnemyCar;
	}
	public virtual void OnTriggerEnter (Collider other) {
		if(onEnter == true&&enemyCar.carType != "cop"){
			
			// Comparing colliders skips the parent car's own body.
			if(other.gameObject.tag=="Enemy"&&other.gameObject.collider != transform.parent.collider){
			(transform.parent.GetComponent("EnemyCar") as EnemyCar).defaultSpeed = 2.5f;
				onEnter = false;
			}else if(other.gameObject.tag=="Stop"){
				transform.gameObject.transform.parent.SendMessage("CarStopNow");
					onEnter = false;
			}else if(other.gameObject.tag=="Cone"){
			transform.gameObject.transform.parent.SendMessage("CarStopNow");
				onEnter = false;
			}
		}
	}
}
