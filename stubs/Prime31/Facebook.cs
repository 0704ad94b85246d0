// Stand-in for the Prime31 Facebook plugin for Android: one signed-in account read from facebook.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Prime31
{
	public class P31Error
	{
	}

	public enum HTTPVerb { GET }

	public enum FacebookSessionDefaultAudience { Everyone }

	public class FacebookManager : MonoBehaviour
	{
		private static readonly Queue<Action> answers = new Queue<Action>();
		private static FacebookManager instance;

		public static Action sessionOpenedEvent;
		public static Action<P31Error> loginFailedEvent;
		public static Action reauthorizationSucceededEvent;
		public static Action<P31Error> reauthorizationFailedEvent;
		public static Action<string> dialogCompletedWithUrlEvent;
		public static Action<P31Error> dialogFailedEvent;

		// Graph answers come back on a later frame, as the device's do; a request made with no connection comes back with an error.
		internal static void Answer(Action<string, object> completionHandler, object result)
		{
			if (instance == null)
			{
				instance = new GameObject("FacebookManager").AddComponent<FacebookManager>();
				DontDestroyOnLoad(instance.gameObject);
			}
			string error = Application.internetReachability == NetworkReachability.NotReachable ? "No connection" : null;
			answers.Enqueue(() => completionHandler(error, error == null ? result : null));
		}

		private void Update()
		{
			while (answers.Count > 0) answers.Dequeue()();
		}
	}

	public static class FacebookAndroid
	{
		private static bool session;

		public static void init(bool printDebug)
		{
			Debug.Log("Facebook init");
		}

		public static bool isSessionValid()
		{
			return session;
		}

		/// <summary>
		/// Opens the session and fires sessionOpenedEvent at once, with no login screen and no
		/// failure path. Prime31's call only starts the native login, whose events come later.
		/// </summary>
		public static void loginWithReadPermissions(string[] permissions)
		{
			Debug.Log("Facebook login: " + string.Join(",", permissions));
			session = true;
			FacebookManager.sessionOpenedEvent?.Invoke();
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
		{
			Debug.Log("Facebook reauthorize: " + string.Join(",", permissions));
			FacebookManager.reauthorizationSucceededEvent?.Invoke();
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options)
		{
			Debug.Log("Facebook dialog " + dialogType + ": " + string.Join(", ", options));
			if (dialogType == "apprequests")
			{
				FacebookManager.dialogCompletedWithUrlEvent?.Invoke("fbconnect://success?request=1&to=" + options["to"]);
			}
		}

		public static void logout()
		{
			session = false;
			Debug.Log("Facebook logout");
		}
	}

	public class Facebook
	{
		public static Facebook instance = new Facebook();

		private JsonNode me = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "facebook.json")));

		/// <summary>
		/// Ignores path, verb and parameters and always answers with the file's id and name, where
		/// Prime31 sends the request to the Graph API.
		/// </summary>
		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook graph request: " + path);
			FacebookManager.Answer(completionHandler, new Dictionary<string, object> { { "id", (string)me["id"] }, { "name", (string)me["name"] } });
		}

		public void getFriends(Action<string, object> completionHandler)
		{
			FacebookManager.Answer(completionHandler, "{\"data\":" + me["friends"].ToJsonString() + "}");
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook post: " + string.Join(" | ", message, link, linkName, linkToImage, caption));
			FacebookManager.Answer(completionHandler, new Dictionary<string, object> { { "id", me["id"] + "_1" } });
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj is IEnumerable e && !(obj is string) ? string.Join(", ", e.Cast<object>()) : obj);
		}
	}
}
