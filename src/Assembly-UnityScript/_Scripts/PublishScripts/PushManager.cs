/*
 * Handles push registration and local notifications. Register passes this GameObject's name to a
 * Java activity class and enables push. OnRegistered, a message receiver taking the APID, starts
 * SubmitDevice, which posts the APID to the server and sets PushRegistered in PlayerPrefs on
 * success. Local notifications go through ELANManager, and the returned ID is saved in PlayerPrefs
 * as notif_ plus the type, so each type has at most one pending notification and its ID survives
 * restarts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PushManager : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	private static PushManager instance;

	[NonSerialized]
	private static Dictionary<string, int> userInfo = new Dictionary<string, int>();

	[NonSerialized]
	private static string apid;

	private void Awake()
	{
		if (instance != null)
		{
			enabled = false;
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	private void Start()
	{
	}

	private void OnApplicationPause(bool pause)
	{
	}

	public static void Register()
	{
		UnityEngine.AndroidJavaClass unityPlayer = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
		UnityEngine.AndroidJavaObject activity = unityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
		UnityEngine.AndroidJavaClass jc = new UnityEngine.AndroidJavaClass("th.co.dralano.push.MainActivity");
		// Needs Awake to have run, since it reads the instance's GameObject name.
		jc.SetStatic("gameObjectName", instance.gameObject.name);
		jc.CallStatic("enablePush", activity);
	}

	public static void ScheduleLocalNotification(string type, string title, string message, int delay)
	{
		// Cancelling first replaces any pending notification of the same type.
		CancelLocalNotification(type);
		UnityEngine.PlayerPrefs.SetInt("notif_" + type, ELANManager.SendNotification(title, message, delay));
	}

	public static void CancelLocalNotification(string type)
	{
		// A type that was never scheduled reads as ID 0 from PlayerPrefs.
		ELANManager.CancelLocalNotification(UnityEngine.PlayerPrefs.GetInt("notif_" + type));
	}

	public static void CancelAllLocalNotifications()
	{
		ELANManager.CancelAllNotifications();
	}

	private void OnRegistered(string _apid)
	{
		UnityEngine.Debug.Log("Urban Airship Registered succeeded: APID = " + _apid);
		apid = _apid;
		StartCoroutine(SubmitDevice());
	}

	private IEnumerator SubmitDevice()
	{
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("app_key", DataManager.app.appKey);
		form.AddField("app_secret", DataManager.app.appSecret);
		// The user key here is SocialManager.meId, not DataManager.fbId.
		form.AddField("fbid", SocialManager.meId);
		form.AddField("os", "android");
		form.AddField("apid", apid);
		string url = DataManager.app.serverURL + "/usage/add";
		var www = new UnityEngine.WWW(url, form);
		yield return www;
		IDictionary result = MiniJSONDecode.Json.Deserialize(www.text) as IDictionary ?? new Hashtable();
		UnityEngine.Debug.Log(result["status"]);
		if (Equals(result["status"], "succeeded"))
		{
			UnityEngine.PlayerPrefs.SetInt("PushRegistered", 1);
		}
	}
}
