/*
 * Debug panel for the game's service managers. Its buttons connect via SocialManager, load, save
 * and reset the profile through DataManager, register push, read the first leaderboard name, look
 * up a text and start a purchase through IAPManager. Outcomes arrive as Callback lambdas that
 * either log or set debugMsg, which the closing label displays.
 */
using System;
using UnityEngine;

[Serializable]
public class TestManager : MonoBehaviour
{
	public GUISkin skin;
	
	private string debugMsg;
	private Leaderboard leaderboard;
	
	public TestManager()
	{
		debugMsg = "Debug";
	}

	public virtual void Start()
	{	
		// Looks only on this GameObject, and "Get Top Player" depends on it finding a Leaderboard.
		leaderboard = (Leaderboard)GetComponent(typeof(Leaderboard));
	}
	
	public virtual void SucceededHandler()
	{
		Debug.Log("Login succeeded");
	}
	
	public virtual void FailedHandler(string error)
	{
		Debug.Log(error);
	}
	
	public virtual void PurchaseSucceeded()
	{
		debugMsg = "Purchase succeeded";	
	}
	
	public virtual void PurchaseFailed()
	{
		debugMsg = "Purchase failed";	
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(20,10,200,600));
		if(GUILayout.Button("Connect")) {
			// The bool from Connect picks the status text, and the failure Callback's first
			// argument is converted to a string and logged.
			if(SocialManager.Connect(new Callback(a => SucceededHandler()), new Callback(a => FailedHandler(System.Convert.ToString(a[0]))))) {
				debugMsg = "Did connect";	
			}
			else {
				debugMsg = "Didn't connect";	
			}
		}
		if(GUILayout.Button("Test Get Me & Friends")) {
			SocialManager.GetMeAndFriends(new Callback(a => DoNothing()));
			debugMsg = "Test Get Me & Friends";
		}
		if(GUILayout.Button("Debug Me & First Friend")) {
			// Indexes friendIds[0], so at least one friend ID must already be loaded.
			debugMsg = "data="+SocialManager.meId+" & "+SocialManager.friendIds[0];
		}
		if(GUILayout.Button("Post Start")) {
			SocialManager.PostStartGame();
			debugMsg = "Post Start Game";
		}
		if(GUILayout.Button("Init DataManager")) {
			debugMsg = "Web version requires FB login";	
		}
		if(GUILayout.Button("Load Data")) {
			DataManager.LoadProfile();
			debugMsg = "Load Data = "+DataManager.player.GetXML();
		}
		if(GUILayout.Button("Save Data")) {
			DataManager.SaveProfile();
			debugMsg = "Save Data";
		}
		if(GUILayout.Button("Reset Data")) {
			DataManager.ResetProfile();
			debugMsg = "Reset Data";
		}
		if(GUILayout.Button("Register Push")) {
			PushManager.Register();
			debugMsg = "Register Push";
		}
		if(GUILayout.Button("Get Top Player")) {
			debugMsg = leaderboard.names[0];	
		}
		if(GUILayout.Button("Get Text")) {
			TextManager.Init ();
			// Set after Init, so the "count1" lookup below runs with "TH" as the current language.
			TextManager.currentLang = "TH";
			debugMsg = TextManager.GetText("count1");
		}
		if(GUILayout.Button("Facebook Purchase")) {
			IAPManager.Purchase(0,0,new Callback(a => PurchaseSucceeded()),new Callback(a => PurchaseFailed()));
		}
		GUILayout.Label(debugMsg);
		GUILayout.EndArea();
	}
	
	public virtual void DoNothing()
	{
	}
}
