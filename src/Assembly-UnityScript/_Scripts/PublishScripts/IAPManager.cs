/*
 * Keeps a cached Tapjoy point balance and charges purchases against it. Start initialises
 * TapjoyAndroid, subscribes UpdatePointEvent to the points event and requests the balance. Each
 * reply updates tapjoyPoint and goes to the callback last given to GetPoint.
 */
using System;
using Boo.Lang;

[Serializable]
public class IAPManager : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int tapjoyPoint;

	private ICallable callbackGetPoint;

	private ICallable callbackPurchaseSucceeded;

	private ICallable callbackPurchaseFailed;

	private ICallable callbackRestoreSucceeded;

	private ICallable callbackRestoreFailed;

	[NonSerialized]
	private static IAPManager instance;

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
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", true);
		TapjoyAndroidManager.getUpdatePointsEvent += new System.Action<int>(UpdatePointEvent);
		GetPoint(null);
	}

	public static void Purchase(int index, int quantity, ICallable success, ICallable fail)
	{
		// Cost is item credit times quantity, e.g. 50 × 3 = 150; with 200 points the cached
		// balance drops to 50, and SpendPoint is not called here.
		int cost = DataManager.iap.items[index].Credit * quantity;
		if (tapjoyPoint >= cost)
		{
			tapjoyPoint -= cost;
			success.Call(new object[] { index, quantity });
		}
		else
		{
			fail.Call(new object[] { "Not enough credit" });
		}
	}

	public static void ShowOffer()
	{
		TapjoyAndroid.showOffers();
	}

	public static void ShowFullScreenAd()
	{
		TapjoyAndroid.showFullScreenAd();
	}

	public static void GetPoint(ICallable callback)
	{
		instance.callbackGetPoint = callback;
		TapjoyAndroid.getTapPoints();
	}

	public static void SpendPoint(int val)
	{
		TapjoyAndroid.spendTapPoints(val);
	}

	private void UpdatePointEvent(int point)
	{
		if (callbackGetPoint != null)
		{
			// The callback runs before tapjoyPoint is updated, so it must use its argument. It
			// stays registered for later updates until GetPoint replaces it.
			callbackGetPoint.Call(new object[] { point });
		}
		tapjoyPoint = point;
	}
}
