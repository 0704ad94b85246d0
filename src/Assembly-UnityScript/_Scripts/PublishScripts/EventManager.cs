/*
 * Static hooks for title, menu, gameplay and pause transitions; each has an empty body, so calling
 * one has no effect.
 */
using System;

[Serializable]
public class EventManager : UnityEngine.MonoBehaviour
{
	public static void OnEnterTitle()
	{
	}

	public static void OnEnterMenu()
	{
	}

	public static void OnExitMenu()
	{
	}

	public static void OnEnterGameplay()
	{
	}

	public static void OnExitGameplay()
	{
	}

	public static void OnPause()
	{
	}

	public static void OnUnpause()
	{
	}
}
