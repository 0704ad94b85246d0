/*
 * Fetches leaderboards, invites and gifts from the game server and stores the replies in static
 * lists. Every request runs as a coroutine on one persistent instance, so that instance must have
 * woken before any call. Each post carries the app credentials and fbid plus the request's own
 * pairs, and only a reply whose status is "succeeded" reaches the success handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SocialEntry
{
	public string id;

	public int score;
}

[Serializable]
public class SocialHelper : MonoBehaviour
{
	/// <summary>
	/// These stay null until a request succeeds; each success replaces the list with a new one
	/// instead of appending.
	/// </summary>
	[NonSerialized]
	public static List<SocialEntry> topWorld;

	[NonSerialized]
	public static List<SocialEntry> topFriend;

	[NonSerialized]
	public static List<SocialEntry> invite;

	[NonSerialized]
	public static List<SocialEntry> gift;

	[NonSerialized]
	private static SocialHelper instance;

	/// <summary>
	/// Only the first instance persists across scene loads and serves requests; later ones are just
	/// disabled.
	/// </summary>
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

	public static void Login(Action<bool> callback)
	{
		Callback failed = new Callback(args => callback(false));
		Callback succeeded = new Callback(args => SocialManager.GetMeAndFriends(new Callback(error =>
		{
			// Success means the handler was called with no arguments; the player's id is stored
			// before the callback hears true.
			if (error.Length == 0)
			{
				DataManager.fbId = SocialManager.meId;
			}
			callback(error.Length == 0);
		})));
		if (!SocialManager.Connect(succeeded, failed))
		{
			callback(false);
		}
	}

	public static void GetTopWorld(Action callback, int limit)
	{
		Post("/leaderboard/world", r => { topWorld = Entries(r); callback(); }, null, "limit", limit.ToString());
	}

	public static void GetTopFriend(Action callback, int limit)
	{
		Post("/leaderboard/friend", r => { topFriend = Entries(r); callback(); }, null, "limit", limit.ToString(), "friends", Friends());
	}

	public static void GetInvite(Action callback)
	{
		Post("/invite/list", r => { invite = Entries(r); callback(); }, null, "friends", Friends());
	}

	public static void SendGift(Action<bool, int> callback, string receiver)
	{
		// A refused gift reports the reply's wait, so wait 3600 gives callback(false, 3600); a
		// reply with no wait gives 0.
		Post("/gift/send", r => callback(true, 0), r => callback(false, Convert.ToInt32(r["wait"])), "receiver", receiver);
	}

	public static void GetGift(Action callback)
	{
		Post("/gift/list", r => { gift = Entries(r); callback(); }, null);
	}

	public static void AcceptGift(Action callback, string id)
	{
		Post("/gift/accept", r => callback(), null, "id", id);
	}

	private static string Friends()
	{
		return string.Join(",", SocialManager.friendIds.ToArray());
	}

	private static List<SocialEntry> Entries(IDictionary result)
	{
		List<SocialEntry> list = new List<SocialEntry>();
		foreach (IDictionary d in (IList)result["data"])
		{
			SocialEntry e = new SocialEntry();
			e.id = Convert.ToString(d["id"]);
			e.score = Convert.ToInt32(d["score"]);
			list.Add(e);
		}
		return list;
	}

	private static void Post(string path, Action<IDictionary> succeeded, Action<IDictionary> failed, params string[] fields)
	{
		instance.StartCoroutine(instance.Send(path, succeeded, failed, fields));
	}

	private IEnumerator Send(string path, Action<IDictionary> succeeded, Action<IDictionary> failed, string[] fields)
	{
		WWWForm form = new WWWForm();
		form.AddField("app_key", DataManager.app.appKey);
		form.AddField("app_secret", DataManager.app.appSecret);
		form.AddField("fbid", SocialManager.meId);
		// Fields are name, value pairs: ("limit", "10") adds limit=10, so an odd count would read
		// past the end.
		for (int i = 0; i < fields.Length; i += 2)
		{
			form.AddField(fields[i], fields[i + 1]);
		}
		WWW w = new WWW(DataManager.app.serverURL + path, form);
		yield return w;
		// Text that does not decode to an object becomes an empty table, so its missing status
		// sends it down the failure path.
		IDictionary result = MiniJSONDecode.Json.Deserialize(w.text) as IDictionary ?? new Hashtable();
		if (Equals(result["status"], "succeeded"))
		{
			succeeded(result);
		}
		else
		{
			Debug.Log(path + " failed: " + w.text);
			if (failed != null)
			{
				failed(result);
			}
		}
	}
}
