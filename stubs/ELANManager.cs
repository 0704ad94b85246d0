// Stand-in for ELAN (Android local notifications): scheduled notifications kept by id.
using System.Collections.Generic;
using UnityEngine;

public static class ELANManager
{
	public static Dictionary<int, string> notifications = new Dictionary<int, string>();

	private static int lastId;

	public static int SendNotification(string title, string message, int delaySeconds)
	{
		// Nothing is scheduled here: the text is only stored and logged.
		notifications[++lastId] = title + ": " + message;
		Debug.Log("Notification " + lastId + " in " + delaySeconds + " s: " + notifications[lastId]);
		return lastId;
	}

	public static void CancelLocalNotification(int id)
	{
		notifications.Remove(id);
		Debug.Log("Notification " + id + " cancelled");
	}

	public static void CancelAllNotifications()
	{
		notifications.Clear();
		Debug.Log("All notifications cancelled");
	}
}
