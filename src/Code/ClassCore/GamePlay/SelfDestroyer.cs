/*
 * Hides or destroys its GameObject after time seconds, or after 1 second when time is 0, with
 * setActive taking precedence over setDestroy. OnEnable schedules the hide again, so a reactivated
 * object hides itself after the same delay.
 */
using UnityEngine;

[System.Serializable]
public class SelfDestroyer : MonoBehaviour {
	public float time;
	public bool setActive;
	public bool setDestroy;
	
	public void Start () {
		if(time == 0) {
			if(setActive == true )  Invoke("SetActiveFalse", 1f);
			else if (setDestroy == true) Invoke("SelfDestroy", 1f);
		}
		else{
			if(setActive == true) Invoke("SetActiveFalse", time);
			else if (setDestroy == true) Invoke("SelfDestroy", time);
		}
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void SetActiveFalse() {
		gameObject.SetActive(false);
	}
	
	public void SelfDestroy () {
		Destroy(gameObject);
	}
	
	public void OnEnable () {
		if(setActive == true) Invoke("SetActiveFalse", time == 0 ? 1f : time);
	}
}
