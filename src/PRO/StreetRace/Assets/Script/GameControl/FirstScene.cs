/*
 * Shows the title on start, then after three seconds loads the scene at build index 1; the logo
 * and title methods only switch their objects on or off.
 */
using UnityEngine;

[System.Serializable]
public class FirstScene : MonoBehaviour {
	public GameObject logo;
	public GameObject title;
	public virtual void Start (){
		Title_Open();
		
		Invoke("NextGame",3);
	}
	public virtual void Logo_Open(){	NGUITools.SetActive(logo,true);}
	public virtual void Logo_Close(){	NGUITools.SetActive(logo,false);}
	public virtual void Title_Open(){	NGUITools.SetActive(title,true);}
	public virtual void Title_Close(){	NGUITools.SetActive(title,false);}
	public virtual void NextGame(){	Application.LoadLevel(1);}
}
