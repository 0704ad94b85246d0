/*
 * Flashes the escape object for one second, with the escape sound, whenever a collider tagged
 * Escape leaves this object's trigger.
 */
using UnityEngine;

[System.Serializable]
public class EscapeTrigger : MonoBehaviour {
	
	public UIControlGame ui;
	public SoundEffect soundEffect;
	public GameObject escape;
	
	
	public virtual void Start (){	NGUITools.SetActive(escape,false);}
	public virtual void OnTriggerExit(Collider other){
			if(other.gameObject.tag=="Escape"){
				soundEffect.PlayEscape();
				NGUITools.SetActive(escape,true);
				// Each exit queues its own close.
				Invoke("Escape_Close",1);
			
		}		
	}
	
	public virtual void Escape_Close(){	NGUITools.SetActive(escape,false);}
}
