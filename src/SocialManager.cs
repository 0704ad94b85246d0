/*
 * Wraps the Prime31 Facebook plugin for Android: login in two permission steps, loading the user's
 * id, name and friend list into static fields, wall posts, a feed dialog and app requests. Callers
 * pass Boo ICallable callbacks, which are stored on the single instance and invoked later from
 * plugin events or response handlers, so only one pending operation of each kind is tracked. Event
 * handlers are added just before a native call and removed when its success or failure arrives.
 * The PlayerPrefs key "FacebookConnected" marks a finished login, and IsReadyToPost checks it
 * before each public posting or request method does anything.
 */
using Boo.Lang;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SocialManager : MonoBehaviour
{
	[NonSerialized]
	[HideInInspector]
	public static string meId;

	[NonSerialized]
	[HideInInspector]
	public static string meName;

	[NonSerialized]
	[HideInInspector]
	public static ArrayList friendIds;

	[NonSerialized]
	[HideInInspector]
	public static ArrayList friendNames;

	/// <summary>
	/// Requested at login; the publish permission below is asked for only after this login
	/// succeeds.
	/// </summary>
	private string[] READ_PERMISSION = new string[]
	{
		"email"
	};

	private string[] WRITE_PERMISSION = new string[]
	{
		"publish_actions"
	};

	private string LINK = "https://www.facebook.com/ExampleGamePage";

	private string LINKNAME = "Country Life | Game on iOS/Android";

	private string CAPTION = "Get into Thai-style country love story! If you are impressed with the way " + "Thai people live in countryside, this is the first time you will really get involved.";

	private string message;

	private string iconURL;

	private ICallable callBackSucceeded;

	private ICallable callBackFailed;

	/// <summary>
	/// Set true only after FriendsHandler has filled the friend lists and called the callback.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public static bool meAndFriendReady;

	private ICallable purchaseSucceeded;

	private ICallable purchaseFailed;

	private ICallable meAndFriendCallback;

	private ICallable requestCallback;

	private string screenshotFilename = "capture.png";

	[NonSerialized]
	private static SocialManager instance;

	private void Awake()
	{
		// Same singleton rule as elsewhere: plugin init and the static lists are set up only by
		// the kept instance.
		if (instance != null)
		{
			enabled = false;
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			instance = this;
			FacebookAndroid.init(true);
			friendIds = new ArrayList();
			friendNames = new ArrayList();
		}
	}

	public static bool Connect(ICallable succeeded, ICallable failed)
	{
		// Offline, it returns false without calling either callback.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// An already valid session counts as connected at once: the flag is saved and
			// succeeded runs synchronously, skipping both permission steps.
			if (FacebookAndroid.isSessionValid())
			{
				PlayerPrefs.SetInt("FacebookConnected", 1);
				succeeded.Call(new object[0]);
				return true;
			}
			instance.callBackSucceeded = succeeded;
			instance.callBackFailed = failed;
			// The handlers are subscribed before login starts so the result event reaches them; a
			// true return here means login was started, not that it succeeded.
			FacebookManager.sessionOpenedEvent += new Action(instance.LoggedInSucceeded);
			FacebookManager.loginFailedEvent += new Action<P31Error>(instance.LoggedInFailed);
			FacebookAndroid.loginWithReadPermissions(instance.READ_PERMISSION);
			return true;
		}
		return false;
	}

	public static void GetMeAndFriends(ICallable callback)
	{
		// The chain runs GetMe, MeHandler, GetFriends, FriendsHandler; the callback receives
		// either an error string or no arguments.
		instance.GetMe();
		instance.meAndFriendCallback = callback;
	}

	public static void PostStartGame()
	{
		// Posts once per install: HavePlayedOnce is set after the first post, so later calls skip
		// it until PlayerPrefs is cleared, as GameMenu's reset does with DeleteAll.
		if (instance.IsReadyToPost() && !PlayerPrefs.HasKey("HavePlayedOnce"))
		{
			instance.message = "I have started playing Country Life on iOS/Android. Why don't you come and join us!";
			instance.iconURL = "http://www.studio.example/download/icon-256.jpg";
			instance.PostToWall();
			PlayerPrefs.SetInt("HavePlayedOnce", 1);
		}
	}

	public static bool PostAchievement(int achievementID)
	{
		if (!instance.IsReadyToPost())
		{
			return false;
		}
		string name = null;
		string icon = null;
		// ID 1 maps to a display name and an icon suffix used to build the icon URL below.
		switch (achievementID)
		{
		case 1:
			name = "Master of Corn";
			icon = "corn";
			break;
		}
		instance.message = "I have completed " + name + " achievement. Come and see could you achieve this as well!";
		instance.iconURL = "http://www.studio.example/download/icon-" + icon + ".jpg";
		instance.PostToWall();
		return true;
	}

	public static bool ShowShareDialog()
	{
		if (!instance.IsReadyToPost())
		{
			return false;
		}
		// The message and icon are stored on the instance fields as well as placed in the dialog
		// parameters.
		instance.message = "Let's play Elmedex One-by-One";
		instance.iconURL = "http://www.studio.example/download/icon-256.jpg";
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("link", instance.LINK);
		dictionary.Add("name", instance.LINKNAME);
		dictionary.Add("picture", instance.iconURL);
		dictionary.Add("caption", instance.CAPTION);
		dictionary.Add("description", instance.message);
		FacebookAndroid.showDialog("feed", dictionary);
		return true;
	}

	public static bool SendRequest(string receiverId, string message, ICallable callback)
	{
		if (!instance.IsReadyToPost())
		{
			return false;
		}
		// Only one request callback is held; a new SendRequest replaces the callback of an
		// unfinished one.
		instance.requestCallback = callback;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("app_id", DataManager.app.appKey);
		dictionary.Add("message", message);
		dictionary.Add("to", receiverId);
		FacebookManager.dialogCompletedWithUrlEvent += new Action<string>(instance.requestCompletedEvent);
		FacebookManager.dialogFailedEvent += new Action<P31Error>(instance.requestFailedEvent);
		FacebookAndroid.showDialog("apprequests", dictionary);
		return true;
	}

	private void PostToWall()
	{
		// Reads the message and iconURL fields, so callers set both before calling.
		Facebook.instance.postMessageWithLinkAndLinkToImage(message, LINK, LINKNAME, iconURL, CAPTION, new Action<string, object>(CompleteHandler));
	}

	private void GetMe()
	{
		Facebook.instance.graphRequest("me", HTTPVerb.GET, null, new Action<string, object>(MeHandler));
	}

	private void MeHandler(string error, object data)
	{
		if (error != null)
		{
			Debug.Log("MeHandler:error:" + error);
			// A failed "me" request logs out and clears the connected flag, so IsReadyToPost
			// reports false until Connect succeeds again.
			FacebookAndroid.logout();
			PlayerPrefs.DeleteKey("FacebookConnected");
			meAndFriendCallback.Call(new object[]
			{
				error
			});
		}
		else
		{
			// The response is expected as a dictionary holding string "id" and "name" values.
			Dictionary<string, object> d = (Dictionary<string, object>)data;
			meId = (string)d["id"];
			meName = (string)d["name"];
			GetFriends();
		}
	}

	private void GetFriends()
	{
		Facebook.instance.getFriends(new Action<string, object>(FriendsHandler));
	}

	private void FriendsHandler(string error, object data)
	{
		if (error != null)
		{
			Debug.Log("FriendsHandler:error:" + error);
			meAndFriendCallback.Call(new object[]
			{
				error
			});
			return;
		}
		// Clearing first makes a repeat call replace the lists; friendIds[i] and friendNames[i]
		// always describe the same friend.
		friendIds.Clear();
		friendNames.Clear();
		// The response is turned into text with ToString and parsed with MiniJSON; its "data" list
		// holds objects with "id" and "name".
		IDictionary result = MiniJSONDecode.Json.Deserialize(data.ToString()) as IDictionary;
		foreach (IDictionary friend in (IList)result["data"])
		{
			friendIds.Add(friend["id"]);
			friendNames.Add(friend["name"]);
		}
		meAndFriendCallback.Call(new object[0]);
		meAndFriendReady = true;
	}

	private void RequestHandler(string data)
	{
		requestCallback.Call(new object[]
		{
			data
		});
	}

	private void LoggedInSucceeded()
	{
		// Login grants only the read permission; on success the publish permission is requested as
		// a second step, and only that step's success sets the connected flag.
		FacebookManager.reauthorizationSucceededEvent += new Action(ReauthorizationSucceeded);
		FacebookManager.reauthorizationFailedEvent += new Action<P31Error>(ReauthorizationFailed);
		FacebookManager.sessionOpenedEvent -= new Action(LoggedInSucceeded);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(LoggedInFailed);
		FacebookAndroid.reauthorizeWithPublishPermissions(this.WRITE_PERMISSION, FacebookSessionDefaultAudience.Everyone);
	}

	private void LoggedInFailed(P31Error error)
	{
		// A failed login removes both login handlers and passes the P31Error to the failure
		// callback; the connected flag is left unchanged.
		FacebookManager.sessionOpenedEvent -= new Action(LoggedInSucceeded);
		FacebookManager.loginFailedEvent -= new Action<P31Error>(LoggedInFailed);
		callBackFailed.Call(new object[]
		{
			error
		});
	}

	private void ReauthorizationSucceeded()
	{
		FacebookManager.reauthorizationSucceededEvent -= new Action(ReauthorizationSucceeded);
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(ReauthorizationFailed);
		// Setting the key here is what later lets IsReadyToPost return true.
		PlayerPrefs.SetInt("FacebookConnected", 1);
		callBackSucceeded.Call(new object[0]);
	}

	private void ReauthorizationFailed(P31Error error)
	{
		FacebookManager.reauthorizationSucceededEvent -= new Action(ReauthorizationSucceeded);
		FacebookManager.reauthorizationFailedEvent -= new Action<P31Error>(ReauthorizationFailed);
		callBackFailed.Call(new object[]
		{
			error
		});
	}

	private void requestCompletedEvent(string url)
	{
		// A completion URL containing "request" counts as sent and reports true; any other URL
		// reports false.
		if (url.IndexOf("request") != -1)
		{
			requestCallback.Call(new object[]
			{
				true
			});
		}
		else
		{
			requestCallback.Call(new object[]
			{
				false
			});
		}
		// Both dialog handlers are removed after the callback on either path, so each SendRequest
		// gets one result.
		FacebookManager.dialogCompletedWithUrlEvent -= new Action<string>(requestCompletedEvent);
		FacebookManager.dialogFailedEvent -= new Action<P31Error>(requestFailedEvent);
	}

	private void requestFailedEvent(P31Error error)
	{
		// The error is logged and reported to the caller as false, matching the unsent case above.
		Utils.logObject(error);
		requestCallback.Call(new object[]
		{
			false
		});
		FacebookManager.dialogCompletedWithUrlEvent -= new Action<string>(requestCompletedEvent);
		FacebookManager.dialogFailedEvent -= new Action<P31Error>(requestFailedEvent);
	}

	private void CompleteHandler(string error, object result)
	{
		if (error != null)
		{
			Debug.LogError(error);
		}
		else
		{
			Utils.logObject(result);
		}
	}

	private bool IsReadyToPost()
	{
		// Needs both network access and the saved FacebookConnected key; the key is checked only
		// when online.
		bool flag = Application.internetReachability != NetworkReachability.NotReachable;
		if (flag)
		{
			flag = PlayerPrefs.HasKey("FacebookConnected");
		}
		return flag;
	}
}
