using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class ShareManager : MonoBehaviour
{
	[NonSerialized]
	private static ShareManager instance;

	private void Awake()
	{
		if (instance != null)
		{
			enabled = false;
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			instance = this;
		}
	}

	private void Start()
	{
	}

	public static void PostRecommend()
	{
		Post("recommend", true, null);
	}

	public static void TwitRecommend()
	{
		ShareObject shareObject = instance.GetShareObject("recommend");
		string uRL = WWW.EscapeURL(shareObject.Description);
		Application.OpenURL("https://twitter.com/share?text=" + uRL);
	}

	public static void PostScore(int score)
	{
		Hashtable hashtable = new Hashtable();
		hashtable["[score]"] = score;
		Post("score", true, hashtable);
	}

	public static void ReportScore(int score)
	{
	}

	public static void PostAchievement(string id, float percent)
	{
		instance.UnlockAchievement(id);
		Post(id, true, null);
	}

	public static bool isAchievementUnlocked(string id)
	{
		foreach (object current in DataManager.player.achievements)
		{
			if ((string)current == id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool Post(string id, bool showDialog, Hashtable data)
	{
		bool flag = false;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return flag;
		}
		ShareObject shareObject = instance.GetShareObject("default");
		ShareObject shareObject2 = instance.GetShareObject(id);
		if (shareObject2 == null)
		{
			return flag;
		}
		string text = (!string.IsNullOrEmpty(shareObject2.Description)) ? shareObject2.Description : shareObject.Description;
		string text2 = (!string.IsNullOrEmpty(shareObject2.Link)) ? shareObject2.Link : shareObject.Link;
		string text3 = (!string.IsNullOrEmpty(shareObject2.Name)) ? shareObject2.Name : shareObject.Name;
		string text4 = (!string.IsNullOrEmpty(shareObject2.Picture)) ? shareObject2.Picture : shareObject.Picture;
		string text5 = (!string.IsNullOrEmpty(shareObject2.Caption)) ? shareObject2.Caption : shareObject.Caption;
		if (data != null)
		{
			foreach (DictionaryEntry dictionaryEntry in data)
			{
				text = text.Replace((string)dictionaryEntry.Key, dictionaryEntry.Value + string.Empty);
			}
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("link", text2);
		dictionary.Add("name", text3);
		dictionary.Add("picture", text4);
		dictionary.Add("caption", text5);
		dictionary.Add("description", text);
		if (showDialog)
		{
			FacebookAndroid.showDialog("feed", dictionary);
		}
		else
		{
			Facebook.instance.postMessageWithLinkAndLinkToImage(text, text2, text3, text4, text5, new System.Action<string, object>(instance.CompleteHandler));
		}
		return true;
	}

	public static void OpenFacebookURL()
	{
		Application.OpenURL("http://play.studio.example/fb-redirect");
	}

	public static void OpenTwitterURL()
	{
		Application.OpenURL("http://www.twitter.com/examplestudio");
	}

	public virtual void UnlockAchievement(string id)
	{
		if (!isAchievementUnlocked(id))
		{
			DataManager.player.achievements.Add(id);
			DataManager.SaveProfile();
		}
	}

	private ShareObject GetShareObject(string id)
	{
		foreach (object current in DataManager.share.objects)
		{
			ShareObject shareObject = (ShareObject)current;
			if (shareObject.ID == id)
			{
				return shareObject;
			}
		}
		return null;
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
}
