/*
 * Builds Facebook feed posts from ShareObject entries in DataManager.share and records unlocked
 * achievements in the player profile. Every static entry point reaches the entries through the
 * instance set in Awake, so Awake must have run first. Post looks up an entry by ID and fills each
 * empty field from the entry with ID "default". It then replaces placeholder keys in the
 * description and either opens the native feed dialog or posts directly, with CompleteHandler
 * logging the outcome. PostAchievement records the unlock and saves the profile before it shares.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShareManager : MonoBehaviour
{
	[NonSerialized]
	private static ShareManager instance;

	private void Awake()
	{
		// Only the first instance is kept across scene loads; later copies disable themselves, and
		// the static reference stays on the first.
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
		// The "recommend" entry's description is URL-escaped and sent as the text query of the
		// share link; the default entry is not consulted here.
		ShareObject shareObject = instance.GetShareObject("recommend");
		string text = WWW.EscapeURL(shareObject.Description);
		Application.OpenURL("https://twitter.com/share?text=" + text);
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
		// The unlock is saved before posting, so it sticks even when Post returns false for no
		// network or no matching entry.
		instance.UnlockAchievement(id);
		Post(id, true, null);
	}

	public static bool isAchievementUnlocked(string id)
	{
		foreach (string current in DataManager.player.achievements)
		{
			if (current == id)
			{
				return true;
			}
		}
		return false;
	}

	public static bool Post(string id, bool showDialog, Hashtable data)
	{
		// With no network it returns false before any lookup is made.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		ShareObject defaultObject = instance.GetShareObject("default");
		ShareObject shareObject = instance.GetShareObject(id);
		if (shareObject == null)
		{
			return false;
		}
		// Fields fall back one by one: an entry with only a Description keeps it but takes Link,
		// Name, Picture and Caption from "default".
		string description = (!string.IsNullOrEmpty(shareObject.Description)) ? shareObject.Description : defaultObject.Description;
		string link = (!string.IsNullOrEmpty(shareObject.Link)) ? shareObject.Link : defaultObject.Link;
		string name = (!string.IsNullOrEmpty(shareObject.Name)) ? shareObject.Name : defaultObject.Name;
		string picture = (!string.IsNullOrEmpty(shareObject.Picture)) ? shareObject.Picture : defaultObject.Picture;
		string caption = (!string.IsNullOrEmpty(shareObject.Caption)) ? shareObject.Caption : defaultObject.Caption;
		if (data != null)
		{
			foreach (DictionaryEntry dictionaryEntry in data)
			{
				// Appending string.Empty converts any value to text; a null value becomes an empty
				// string.
				description = description.Replace((string)dictionaryEntry.Key, dictionaryEntry.Value + string.Empty);
			}
		}
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("link", link);
		dictionary.Add("name", name);
		dictionary.Add("picture", picture);
		dictionary.Add("caption", caption);
		dictionary.Add("description", description);
		if (showDialog)
		{
			FacebookAndroid.showDialog("feed", dictionary);
		}
		else
		{
			Facebook.instance.postMessageWithLinkAndLinkToImage(description, link, name, picture, caption, new System.Action<string, object>(instance.CompleteHandler));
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
		// Checking first keeps the achievements list free of duplicates and skips the save when
		// nothing changed.
		if (!isAchievementUnlocked(id))
		{
			DataManager.player.achievements.Add(id);
			DataManager.SaveProfile();
		}
	}

	private ShareObject GetShareObject(string id)
	{
		// Returns the first entry whose ID matches, or null when none does.
		foreach (ShareObject shareObject in DataManager.share.objects)
		{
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
