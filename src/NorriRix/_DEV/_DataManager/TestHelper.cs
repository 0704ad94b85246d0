/*
 * Debug panel drawn with immediate-mode GUI. Each button sends a request through SocialHelper
 * together with one of this class's handlers, and the handler writes a status line into debugMsg,
 * which the label at the end of OnGUI shows on the next repaint.
 */
using System;
using UnityEngine;

[Serializable]
public class TestHelper : MonoBehaviour
{
	public GUISkin skin;
	
	private string debugMsg;
	
	public TestHelper()
	{
		debugMsg = "Debug";
	}

	public virtual void Start()
	{	
	}
	
	public virtual void LoginHandler(bool succeeded)
	{
		if(succeeded) {
			debugMsg = "Login Succeeded";	
		}
		else {
			debugMsg = "Login Failed";	
		}
	}
	
	public virtual void TopWorldHandler()
	{
		// Reads the first entry, so the list must hold at least one item when this handler runs.
		debugMsg = System.Convert.ToString(SocialHelper.topWorld[0].id);	
	}
	
	public virtual void TopFriendHandler()
	{
		debugMsg = System.Convert.ToString(SocialHelper.topFriend[0].id);	
	}
	
	public virtual void InviteHandler()
	{
		debugMsg = System.Convert.ToString(SocialHelper.invite[0].id);	
	}
	
	public virtual void SendGiftHandler(bool succeeded, int delay)
	{
		if(succeeded) {
			debugMsg = "Send gift succeeded";	
		}
		else {
			if (delay>0) {
				// A failed send with a positive delay reports the wait, so delay 30 gives "You
				// need to wait for 30 seconds", while zero or less gives the plain failure text.
				debugMsg = "You need to wait for "+delay+" seconds";	
			}
			else {
				debugMsg = "Send gift failed";	
			}
		}
	}
	
	public virtual void GetGiftHandler()
	{
		debugMsg = System.Convert.ToString(SocialHelper.gift[0].id);	
	}
	
	public virtual void AcceptGiftHandler()
	{
		debugMsg = "Accept gift succeeded";	
	}
	
	public virtual void OnGUI()
	{
		// The skin is set on every OnGUI call because GUI.skin applies only within the current
		// call.
		GUI.skin = skin;
		GUILayout.BeginArea(new Rect(20,10,200,600));
		if(GUILayout.Button("Facebook Login")) {
			SocialHelper.Login(LoginHandler);	
		}
		if(GUILayout.Button("Get Top World")) {
			SocialHelper.GetTopWorld(TopWorldHandler,10);
		}
		if(GUILayout.Button("Get Top Friend")) {
			SocialHelper.GetTopFriend(TopFriendHandler,10);
		}
		if(GUILayout.Button("Get Invite")) {
			SocialHelper.GetInvite(InviteHandler);		
		}
		if(GUILayout.Button("Send Gift")) {
			SocialHelper.SendGift(SendGiftHandler,"100000000000001");
		}
		if(GUILayout.Button("Get Gift")) {
			SocialHelper.GetGift(GetGiftHandler);		
		}
		if(GUILayout.Button("Accept Gift")) {
			SocialHelper.AcceptGift(AcceptGiftHandler,"5");
		}
		GUILayout.Label(debugMsg);
		GUILayout.EndArea();
	}
	
	public virtual void DoNothing()
	{
	}
}
