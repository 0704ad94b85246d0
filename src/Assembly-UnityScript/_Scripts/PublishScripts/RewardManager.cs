/*
 * Daily reward streak kept in PlayerPrefs: NextDaily holds the Unix time from which a claim is
 * allowed, and DailyCount holds the streak. A claim moves NextDaily 24 hours ahead (2 minutes when
 * testing), schedules a "daily" notification for that moment and returns the new count. A claim
 * more than 24 hours late restarts the streak.
 */
using System;

[Serializable]
public class RewardManager : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	private static string dailyCountKey = "DailyCount";

	[NonSerialized]
	private static string nextDailyKey = "NextDaily";

	[NonSerialized]
	private static int giveRewardAtHour = 12;

	[NonSerialized]
	private static int giveRewardAtMin;

	[NonSerialized]
	private static bool testing;

	[NonSerialized]
	private static RewardManager instance;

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

	public static int GetDailyReward()
	{
		int result = default(int);
		if (ShouldGetDailyReward())
		{
			UnityEngine.PlayerPrefs.SetInt(dailyCountKey, UnityEngine.PlayerPrefs.GetInt(dailyCountKey) + 1);
			if (testing)
			{
				UnityEngine.PlayerPrefs.SetInt(nextDailyKey, GetTimestamp() + MinToSec(2));
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(nextDailyKey, GetTimestamp() + HourToSec(24));
			}
			// The delay is NextDaily minus now, so 86400 or 120 seconds.
			PushManager.ScheduleLocalNotification("daily", "Daily Reward", "Daily reward is out, come and collect it", UnityEngine.PlayerPrefs.GetInt(nextDailyKey) - GetTimestamp());
			result = UnityEngine.PlayerPrefs.GetInt(dailyCountKey);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	public static void Reset()
	{
		// With both keys gone, the next call counts as a first claim.
		UnityEngine.PlayerPrefs.DeleteKey(dailyCountKey);
		UnityEngine.PlayerPrefs.DeleteKey(nextDailyKey);
		PushManager.CancelLocalNotification("daily");
	}

	private static bool ShouldGetDailyReward()
	{
		bool result = default(bool);
		if (!UnityEngine.PlayerPrefs.HasKey(nextDailyKey))
		{
			result = true;
		}
		else
		{
			// Example: a claim at T sets NextDaily to T+86400. At T+90000 the difference is 3600,
			// which allows a claim that continues the streak. At T+172810 the difference is 86410,
			// which reaches 86400, so the count resets to 0 and the claim returns 1.
			int secondDeff = GetTimestamp() - UnityEngine.PlayerPrefs.GetInt(nextDailyKey);
			if (secondDeff >= 0)
			{
				int timeToReset = default(int);
				if (testing)
				{
					timeToReset = MinToSec(2);
				}
				else
				{
					timeToReset = HourToSec(24);
				}
				if (secondDeff >= timeToReset)
				{
					UnityEngine.PlayerPrefs.SetInt(dailyCountKey, 0);
				}
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	private static int GetCurrentHour()
	{
		return GetTimestamp() / 60 / 60;
	}

	/// <summary>
	/// Hours since the epoch of the UTC midnight that starts the day offset days from today.
	/// </summary>
	private static int GetMidNightHour(int offset)
	{
		return GetCurrentDay() * 24 + offset * 24;
	}

	private static int GetCurrentDay()
	{
		return GetTimestamp() / 24 / 60 / 60;
	}

	private static int GetTimestamp()
	{
		// Whole seconds since the Unix epoch in UTC.
		return (int)(System.DateTime.Now.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
	}

	private static int SecToHour(int sec)
	{
		return sec / 3600;
	}

	private static int HourToSec(int hour)
	{
		return hour * 3600;
	}

	private static int MinToSec(int min)
	{
		return min * 60;
	}
}
