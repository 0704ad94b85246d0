/*
 * Requests top world entries with Fill as the callback; Fill names each entry meName for meId,
 * else the friendNames entry at its friendIds index, else the raw id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Leaderboard : MonoBehaviour
{
	public List<string> names = new List<string>();

	private void Start()
	{
		SocialHelper.GetTopWorld(Fill, 10);
	}

	private void Fill()
	{
		names.Clear();
		foreach (SocialEntry e in SocialHelper.topWorld)
		{
			int i = SocialManager.friendIds.IndexOf(e.id);
			names.Add(e.id == SocialManager.meId ? SocialManager.meName : i >= 0 ? (string)SocialManager.friendNames[i] : e.id);
		}
	}
}
