/*
 * Static pass-throughs to the Flurry Android plugin that start and end an analytics session and
 * log named events.
 */
using System;
using UnityEngine;

[Serializable]
public class StatManager : MonoBehaviour
{
	public static void StartSession()
	{
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, false);
	}

	public static void EndSession()
	{
		FlurryAndroid.onEndSession();
	}

	public static void LogEvent(string eventName)
	{
		FlurryAndroid.logEvent(eventName);
	}
}
