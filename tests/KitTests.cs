/*
 * Exercises the game's service managers (profile data, cloud save, ads, point purchases, push and
 * local notifications, daily reward, social posts, sharing, analytics, text) and the test panels
 * by calling them statically, sending them messages and clicking labelled buttons through World.
 * Most tests start with World.Load, which clears prefs, reloads the template profile and brings
 * the host online. Work that finishes later, such as cloud loads or server requests, is only
 * checked after Host.Frame or Host.Wait advances the host. Log drains captured output, so each
 * call sees only what was printed since the one before.
 */
using System;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using Xunit;
using static World;

// The publishing kit through its callers (the game, the panels, the device, static calls), and the panels.
public class KitTests
{
	/// <summary>
	/// The callback appends its first argument, or "called" when invoked with none, so a test can
	/// compare the list with the expected results in order.
	/// </summary>
	private static Callback Record(System.Collections.Generic.List<object> calls) { return new Callback(a => calls.Add(a.Length == 0 ? "called" : a[0])); }

	[Fact]
	public void DataLoadsTheConfigsAndSavesLoadsAndResetsTheProfile()
	{
		Load("Menu");
		Assert.Equal("http://127.0.0.1:5080", DataManager.app.serverURL);
		Assert.Equal(new[] { "car1", "car2", "car3" }, DataManager.carConfig.carSlot.Select(c => c.carName));
		Assert.Equal("truck", DataManager.enemyConfig.carSlot[1].carType);
		Assert.Equal(3, DataManager.dialogConfig.dialogSlot.Count);
		Assert.Equal(10, DataManager.iap.items[0].Credit);
		DataManager.player.playerGold = 777;
		DataManager.SaveProfile();
		DataManager.player.playerGold = 1;
		DataManager.LoadProfile();
		Assert.Equal(777, DataManager.player.playerGold);
		// The saved 777 is replaced by the template profile, so the following load yields its
		// starting gold of 150.
		DataManager.ResetProfile();
		DataManager.LoadProfile();
		Assert.Equal(150, DataManager.player.playerGold);
	}

	[Fact]
	public void CloudSaveBringsTheSavedProfileBackAndResetKeepsOnlyTheCurrentOne()
	{
		Load("Menu");
		// An id no other test uses keeps this test's cloud profile apart from the panel tests'
		// ids.
		DataManager.fbId = "cloud-test";
		DataManager.player.playerGold = 999;
		Send("DataManager", "SaveToCloud");
		DataManager.player.playerGold = 1;
		Send("DataManager", "LoadFromCloud");
		// LoadFromCloud completes only after a frame, so the gold is checked after Host.Frame.
		Host.Frame();
		Assert.Equal(999, DataManager.player.playerGold);
		Assert.True(DataManager.loadedFromCloud);
		DataManager.player.playerGold = 5;
		// The reset stores the current gold of 5; after the wait, a load returns 5 rather than the
		// earlier 999.
		Send("DataManager", "ResetCloudData");
		Host.Wait(0.1f);
		DataManager.player.playerGold = 1;
		Send("DataManager", "LoadFromCloud");
		Host.Frame();
		Assert.Equal(5, DataManager.player.playerGold);
	}

	[Fact]
	public void BannerAndInterstitialsShowOnlyOnline()
	{
		Load("Menu");
		AdManager.ShowAd();
		Assert.True(AdMobAndroid.banner);
		AdManager.HideAd();
		Assert.False(AdMobAndroid.banner);
		// While offline, ShowAd leaves the banner hidden.
		Host.offline = true;
		AdManager.ShowAd();
		Assert.False(AdMobAndroid.banner);
		Host.offline = false;
		// With the cached flag cleared and an interstitial ready, ShowInterstitial shows the ready
		// one, and afterwards both flags read true.
		ChartboostAndroid.cached = false;
		AdMobAndroid.interstitialReady = true;
		AdManager.ShowInterstitial();
		Assert.Contains("AdMob interstitial shown", Log());
		Assert.True(ChartboostAndroid.cached && AdMobAndroid.interstitialReady);
	}

	[Fact]
	public void PurchaseNeedsTheItemsCreditInPoints()
	{
		Load("Menu");
		System.Collections.Generic.List<object> ok = new System.Collections.Generic.List<object>(), failed = new System.Collections.Generic.List<object>(), points = new System.Collections.Generic.List<object>();
		// Before any points are fetched, buying item 1 reports its message through the failure
		// callback only.
		IAPManager.Purchase(1, 1, Record(ok), Record(failed));
		Assert.Equal(new object[] { "Not enough credit" }, failed);
		try
		{
			TapjoyAndroid.points = 30;
			IAPManager.GetPoint(Record(points));
			Assert.Equal(new object[] { 30 }, points);
			// Item 0 costs 10 credits, so buying 2 takes the fetched 30 down to 10, and the
			// success callback receives the item index 0.
			IAPManager.Purchase(0, 2, Record(ok), Record(failed));
			Assert.Equal(new object[] { 0 }, ok);
			Assert.Equal(10, IAPManager.tapjoyPoint);
			// The expected 25 is the device balance of 30 less 5, not the cached 10 less 5.
			IAPManager.SpendPoint(5);
			Assert.Equal(25, IAPManager.tapjoyPoint);
			IAPManager.ShowOffer();
			IAPManager.ShowFullScreenAd();
			Assert.Contains("offer", Log(), StringComparison.OrdinalIgnoreCase);
		}
		finally
		{
			// Points go back to 0 and are refetched with no callback, so later tests start without
			// points even if an assert above fails.
			TapjoyAndroid.points = 0;
			IAPManager.GetPoint(null);
		}
	}

	[Fact]
	public void PushRegistersTheDeviceAndSchedulesAndCancelsNotifications()
	{
		Load("Menu");
		PushManager.Register();
		Assert.Contains("enablePush", Log());
		// The registration answer arrives as a message and is stored only after a frame.
		GameObject.Find("PushManager").SendMessage("OnRegistered", "apid-1");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("PushRegistered"));
		PushManager.ScheduleLocalNotification("type1", "Title1", "Message1", 10);
		// The scheduled notification's id is kept in prefs under "notif_" plus the type.
		int id = PlayerPrefs.GetInt("notif_type1");
		Assert.Equal("Title1: Message1", ELANManager.notifications[id]);
		// Scheduling the same type again drops the notification under the earlier id.
		PushManager.ScheduleLocalNotification("type1", "Title1", "Again", 10);
		Assert.False(ELANManager.notifications.ContainsKey(id));
		PushManager.CancelLocalNotification("type1");
		Assert.False(ELANManager.notifications.ContainsKey(PlayerPrefs.GetInt("notif_type1")));
		PushManager.ScheduleLocalNotification("type2", "Title2", "Message2", 10);
		PushManager.CancelAllLocalNotifications();
		Assert.Empty(ELANManager.notifications);
	}

	[Fact]
	public void DailyRewardComesOnceADayUntilReset()
	{
		Load("Menu");
		// The first claim returns 1 and schedules the daily notification; a second claim the same
		// day returns 0 until Reset.
		Assert.Equal(1, RewardManager.GetDailyReward());
		Assert.Contains("Daily Reward: Daily reward is out", ELANManager.notifications[PlayerPrefs.GetInt("notif_daily")]);
		Assert.Equal(0, RewardManager.GetDailyReward());
		RewardManager.Reset();
		Assert.Equal(1, RewardManager.GetDailyReward());
	}

	[Fact]
	public void FacebookConnectsPostsOnceAndSendsRequestsButNotOffline()
	{
		Load("Menu");
		System.Collections.Generic.List<object> calls = new System.Collections.Generic.List<object>();
		Host.offline = true;
		// Offline, Connect returns false and calls neither callback, which is why the list later
		// holds just one entry.
		Assert.False(SocialManager.Connect(Record(calls), Record(calls)));
		SocialManager.PostStartGame();
		Assert.DoesNotContain("started playing", Log());
		Host.offline = false;
		Assert.True(SocialManager.Connect(Record(calls), Record(calls)));
		// The online connect calls its success callback with no arguments, recorded as "called".
		Assert.Equal(new object[] { "called" }, calls);
		SocialManager.GetMeAndFriends(Record(calls));
		Host.Frame();
		Assert.Equal("100000000000001", SocialManager.meId);
		Assert.Equal(new object[] { "Ann", "Ben" }, SocialManager.friendNames.ToArray());
		Assert.True(SocialManager.meAndFriendReady);
		// Two posts print the start message only once.
		SocialManager.PostStartGame();
		SocialManager.PostStartGame();
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log(), "started playing"));
		Assert.True(SocialManager.PostAchievement(1));
		Assert.Contains("Master of Corn", Log());
		SocialManager.ShowShareDialog();
		Assert.Contains("Let's play", Log());
		SocialManager.SendRequest("100000000000002", "Come race", Record(calls));
		Assert.Equal(true, calls.Last());
	}

	[Fact]
	public void ShareFillsTheScoreUnlocksAnAchievementOnceAndOpensTheURLs()
	{
		Load("Menu");
		ShareManager.PostScore(123);
		Assert.Contains("I scored 123 in Street Race!", Log());
		ShareManager.PostRecommend();
		Assert.Contains("Play Street Race with me!", Log());
		ShareManager.PostAchievement("th.co.dralano.proengine.firsttime", 100);
		// Posting the same achievement twice adds it to the profile only once.
		ShareManager.PostAchievement("th.co.dralano.proengine.firsttime", 100);
		Assert.Equal(new[] { "th.co.dralano.proengine.firsttime" }, DataManager.player.achievements);
		Assert.True(ShareManager.isAchievementUnlocked("th.co.dralano.proengine.firsttime"));
		ShareManager.TwitRecommend();
		ShareManager.OpenFacebookURL();
		ShareManager.OpenTwitterURL();
		string log = Log();
		Assert.Contains("OpenURL: https://twitter.com/share?text=Play%20Street%20Race%20with%20me%21", log);
		Assert.Contains("OpenURL: http://www.twitter.com/examplestudio", log);
		Host.offline = true;
		// Log was drained just above, so the empty result shows the offline post printed nothing.
		Assert.False(ShareManager.Post("score", true, null));
		Assert.Equal("", Log());
	}

	[Fact]
	public void AnalyticsAndTextInEnglishAndThai()
	{
		// No Load here; analytics and text need no scene.
		StatManager.StartSession();
		StatManager.LogEvent("race");
		StatManager.EndSession();
		Assert.Contains("race", Log());
		TextManager.Init();
		TextManager.currentLang = "EN";
		Assert.Equal("One", TextManager.GetText("count1"));
		TextManager.currentLang = "TH";
		Assert.Equal("หนึ่ง", TextManager.GetText("count1"));
		// Drains the output so the next assert sees only the second Init, which reports the keys
		// already loaded as duplicates.
		Log();
		TextManager.Init();
		Assert.Contains("TextManager: Init: Duplicate key", Log());
	}

	[Fact]
	public void TestManagerPanelAnswersEachButton()
	{
		Load("Menu");
		// A cloud profile saved under this id gives the panel's top-player query an entry, and
		// either of two answers is accepted.
		DataManager.fbId = "00000";
		DataManager.player.playerScore = 1000;
		Send("DataManager", "SaveToCloud");
		Load("TestManager");
		Host.Frame();
		// Click returns the last label drawn after the button press.
		Assert.Equal("Did connect", Click("Connect"));
		Assert.Contains("Login succeeded", Log());
		Assert.Equal("Test Get Me & Friends", Click("Test Get Me & Friends"));
		Assert.Equal("data=100000000000001 & 100000000000002", Click("Debug Me & First Friend"));
		Assert.Equal("Post Start Game", Click("Post Start"));
		Assert.Equal("Web version requires FB login", Click("Init DataManager"));
		Assert.Equal("Save Data", Click("Save Data"));
		Assert.StartsWith("Load Data = <?xml", Click("Load Data"));
		Assert.Equal("Reset Data", Click("Reset Data"));
		Assert.Equal("Register Push", Click("Register Push"));
		Assert.Contains(Click("Get Top Player"), new[] { "00000", "Street Racer" });
		Assert.Equal("หนึ่ง", Click("Get Text"));
		Assert.Equal("Purchase succeeded", Click("Facebook Purchase"));
	}

	[Fact]
	public void TestHelperPanelLogsInListsPlayersAndSendsAndAcceptsGifts()
	{
		Load("TestHelper");
		// The panel's login stores the returned id as the profile's fbId.
		Assert.Equal("Login Succeeded", Click("Facebook Login"));
		Assert.Equal("100000000000001", DataManager.fbId);
		DataManager.player.playerScore = 5000;
		Send("DataManager", "SaveToCloud");
		Assert.Equal("100000000000001", Click("Get Top World"));
		Assert.Equal("100000000000001", Click("Get Top Friend"));
		Assert.Equal("100000000000002", Click("Get Invite"));
		Assert.Equal("Send gift succeeded", Click("Send Gift"));
		// A second gift is refused with the wait time, about a day: the pattern accepts 86300 to
		// 86499 seconds around 86400.
		Assert.Matches("^You need to wait for 86[34][0-9]{2} seconds$", Click("Send Gift"));
		string id = Click("Get Gift");
		Assert.Equal(id, SocialHelper.gift[0].id);
		// The panel's accept is expected to log a failure; calling AcceptGift directly with the
		// fetched id then reports success after a frame, and a fresh GetGift no longer lists it.
		Click("Accept Gift");
		Assert.Contains("/gift/accept failed", Log());
		string message = null;
		SocialHelper.AcceptGift(() => message = "accepted", id);
		Host.Frame();
		Assert.Equal("accepted", message);
		SocialHelper.GetGift(() => { });
		Host.Frame();
		Assert.DoesNotContain(SocialHelper.gift, g => g.id == id);
	}

	[Fact]
	public void LoginAndGiftsFailWithoutAConnection()
	{
		bool? result = null;
		Host.offline = true;
		// Offline at call time, login fails at once without a frame.
		SocialHelper.Login(ok => result = ok);
		Host.offline = false;
		Assert.False(result);
		result = null;
		SocialHelper.Login(ok => result = ok);
		// Going offline before the pending request's frame makes that login fail too.
		Host.offline = true;
		Host.Frame();
		Host.offline = false;
		Assert.False(result);
		string url = DataManager.app.serverURL;
		// Nothing answers on port 1, so SendGift reports false; the URL is restored before the
		// assert so a failure cannot leave it changed.
		DataManager.app.serverURL = "http://127.0.0.1:1";
		result = null;
		SocialHelper.SendGift((sent, wait) => result = sent, "100000000000002");
		Host.Frame();
		DataManager.app.serverURL = url;
		Assert.False(result);
	}

	[Fact]
	public void TestNotificationPanelSchedulesAndCancelsEachType()
	{
		Load("TestNotification");
		// Each of the three types is scheduled and cancelled through its own pair of buttons.
		foreach (string type in new[] { "type1", "type2", "type3" })
		{
			Assert.Equal("Schedule " + type, Click("Schedule " + type));
			Assert.True(ELANManager.notifications.ContainsKey(PlayerPrefs.GetInt("notif_" + type)));
			Assert.Equal("Cancel " + type, Click("Cancel " + type));
			Assert.False(ELANManager.notifications.ContainsKey(PlayerPrefs.GetInt("notif_" + type)));
		}
	}

	[Fact]
	public void TestSharePanelConnectsUnlocksAndShares()
	{
		Load("TestShare");
		Assert.Equal("Did connect", Click("Connect"));
		Assert.Contains("Login succeeded", Log());
		Click("Unlock Achievement");
		Assert.Contains("th.co.dralano.proengine.firsttime", DataManager.player.achievements);
		Click("Share score");
		// The share panel posts a fixed score of 100.
		Assert.Contains("I scored 100 in Street Race!", Log());
		Click("Share recommend");
		Assert.Contains("Play Street Race with me!", Log());
	}

	[Fact]
	public void HowPrintsTheCountAndARandomIndex()
	{
		// Load returns the scene's output, whose first line is the count 3; after the wait every
		// further line is an index from 0 to 2.
		Assert.Equal("3", Load("How").Split('\n')[0].Trim());
		Host.Wait(0.2f);
		Assert.All(Log().Split('\n', StringSplitOptions.RemoveEmptyEntries), l => Assert.InRange(int.Parse(l), 0, 2));
	}
}
