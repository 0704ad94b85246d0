// Stand-in for the Prime31 AdMob, Chartboost, Tapjoy and Flurry plugins for Android: they keep state and print what they are asked.
using System;
using UnityEngine;

public enum AdMobAndroidAd { phone320x50, tablet728x90 }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static bool banner, interstitialReady;

	public static void init(string publisherId)
	{
		Debug.Log("AdMob init " + publisherId);
	}

	/// <summary>
	/// Marks the interstitial ready at once, where AdMob loads the ad over the network and it may
	/// never become ready.
	/// </summary>
	public static void requestInterstital(string unitId)
	{
		interstitialReady = true;
		Debug.Log("AdMob interstitial requested " + unitId);
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banner = true;
		Debug.Log("AdMob banner " + type + " " + placement);
	}

	public static void destroyBanner()
	{
		banner = false;
		Debug.Log("AdMob banner removed");
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		interstitialReady = false;
		Debug.Log("AdMob interstitial shown");
	}
}

public static class ChartboostAndroid
{
	public static bool cached;

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost init " + appId);
	}

	/// <summary>
	/// Counts as cached at once, where Chartboost first fetches the ad over the network.
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		cached = true;
		Debug.Log("Chartboost interstitial cached");
	}

	public static bool hasCachedInterstitial(string location)
	{
		return cached;
	}

	public static void showInterstitial(string location)
	{
		cached = false;
		Debug.Log("Chartboost interstitial shown");
	}
}

public static class TapjoyAndroid
{
	public static int points;

	public static void init(string appId, string secretKey, bool debug)
	{
		Debug.Log("Tapjoy init " + appId);
	}

	public static void showOffers()
	{
		Debug.Log("Tapjoy offers shown");
	}

	public static void showFullScreenAd()
	{
		Debug.Log("Tapjoy full screen ad shown");
	}

	public static void getTapPoints()
	{
		Debug.Log("Tapjoy points: " + points);
		TapjoyAndroidManager.getUpdatePointsEvent?.Invoke(points);
	}

	public static void spendTapPoints(int amount)
	{
		points -= amount;
		Debug.Log("Tapjoy spent " + amount + ", points: " + points);
		TapjoyAndroidManager.getUpdatePointsEvent?.Invoke(points);
	}
}

public static class TapjoyAndroidManager
{
	public static Action<int> getUpdatePointsEvent;
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableLogging, bool enableCrashReporting)
	{
		Debug.Log("Flurry session started");
	}

	public static void onEndSession()
	{
		Debug.Log("Flurry session ended");
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event: " + eventName);
	}
}
