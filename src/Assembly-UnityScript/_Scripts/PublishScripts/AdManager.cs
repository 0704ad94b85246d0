/*
 * Singleton that shows banner and interstitial ads through the AdMobAndroid and ChartboostAndroid
 * plugins. Awake keeps the first instance alive across scene loads. Start initialises both
 * networks and preloads one interstitial from each. The static methods are called from gameplay
 * UI, and ShowInterstitial reads the instance's interstitial ID, so it needs Awake to have run.
 */
using System;

[Serializable]
public class AdManager : UnityEngine.MonoBehaviour
{
	private string adMobBannerID;

	private string adMobInterstitialID;

	private string[] adMobTestDevices;

	private string chartBoostID;

	private string chartBoostKey;

	[NonSerialized]
	private static AdManager instance;

	public AdManager()
	{
		adMobBannerID = "YOUR_ADMOB_BANNER_ID";
		adMobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
		adMobTestDevices = new string[] { "YOUR_TEST_DEVICE_ID" };
		chartBoostID = "YOUR_CHARTBOOST_APP_ID";
		chartBoostKey = "YOUR_CHARTBOOST_APP_SIGNATURE";
	}

	/// <summary>
	/// A later copy only disables itself; its GameObject stays in the scene.
	/// </summary>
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

	public virtual void Start()
	{
		AdMobAndroid.init(adMobBannerID);
		AdMobAndroid.requestInterstital(adMobInterstitialID);
		ChartboostAndroid.init(chartBoostID, chartBoostKey, true);
		ChartboostAndroid.cacheInterstitial(null);
	}

	public virtual void Update()
	{
	}

	public static void ShowAd()
	{
		if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			UnityEngine.Debug.Log("ShowAd");
			// Screen width in pixels picks the banner size: a width of 1080 gets the 728x90 tablet
			// banner, and 720 gets the 320x50 phone banner.
			if (UnityEngine.Screen.width >= 1000)
			{
				AdMobAndroid.createBanner(AdMobAndroidAd.tablet728x90, AdMobAdPlacement.BottomCenter);
			}
			else
			{
				AdMobAndroid.createBanner(AdMobAndroidAd.phone320x50, AdMobAdPlacement.BottomCenter);
			}
		}
	}

	public static void HideAd()
	{
		if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			UnityEngine.Debug.Log("HideAd");
		}
		AdMobAndroid.destroyBanner();
	}

	public static void ShowInterstitial()
	{
		if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			// Chartboost is used when it has a cached ad or when AdMob's ad is not ready; AdMob
			// displays only in the remaining case.
			if (ChartboostAndroid.hasCachedInterstitial(null) || !AdMobAndroid.isInterstitalReady())
			{
				ChartboostAndroid.showInterstitial(null);
			}
			else
			{
				AdMobAndroid.displayInterstital();
			}
			// Reloads whichever network no longer holds an ad, so the next call has one ready.
			CacheInterstitial();
		}
	}

	private static void CacheInterstitial()
	{
		if (!ChartboostAndroid.hasCachedInterstitial(null))
		{
			ChartboostAndroid.cacheInterstitial(null);
		}
		if (!AdMobAndroid.isInterstitalReady())
		{
			AdMobAndroid.requestInterstital(instance.adMobInterstitialID);
		}
	}
}
