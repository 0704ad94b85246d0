/*
 * Debug panel that connects through SocialManager and then posts an achievement, a score of 100 or
 * a recommendation via ShareManager. Only the connect result reaches debugMsg, while the callbacks
 * log to the console.
 */
using System;
using UnityEngine;

[Serializable]
public class TestShare : MonoBehaviour
{
	public GUISkin skin;
	
	private string debugMsg;
	
	public TestShare()
	{
		debugMsg = "Debug";
	}

	public virtual void Start()
	{	
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(20,10,200,600));
		if(GUILayout.Button("Connect")) {
			// The bool from Connect picks the label text, and failures log the callback's first
			// argument as a string.
			if(SocialManager.Connect(new Callback(a => SucceededHandler()), new Callback(a => FailedHandler(System.Convert.ToString(a[0]))))) {
				debugMsg = "Did connect";	
			}
			else {
				debugMsg = "Didn't connect";	
			}
		}
		if(GUILayout.Button("Unlock Achievement")) {
			ShareManager.PostAchievement("th.co.dralano.proengine.firsttime",100);	
		}
		if(GUILayout.Button("Share score")) {
			ShareManager.PostScore(100);	
		}
		if(GUILayout.Button("Share recommend")) {
			ShareManager.PostRecommend();	
		}
		GUILayout.Label(debugMsg);
		GUILayout.EndArea();
	}
	
	public virtual void SucceededHandler()
	{
		Debug.Log("Login succeeded");
	}
	
	public virtual void FailedHandler(string error)
	{
		Debug.Log(error);
	}
}
