using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is global: one world for all tests, built once through the example's scenes, as the program joins it.
public static class World
{
	private static readonly StringWriter log = new StringWriter();

	static World()
	{
		// A fresh directory per run, so saved profiles never mix between runs.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "streetrace-tests-" + Guid.NewGuid());
		// Ignored when the server cannot start, for instance because it is already running.
		try { GameServer.Start(5080); } catch (Exception) { }
		// Everything printed goes to the buffer that Log() reads.
		Console.SetOut(log);
		Scenes.Register();
		Host.Load(0);
		Host.Frame();
	}

	// A fresh start of SCENE: template profile, no prefs, online, time running.
	public static string Load(string scene)
	{
		// Undoes whatever an earlier test left behind, so each test starts the same way.
		PlayerPrefs.DeleteAll();
		DataManager.ResetProfile();
		DataManager.LoadProfile();
		Host.offline = false;
		Time.timeScale = 1;
		ControllerGamePlay.gamePause = false;
		Host.Load(scene);
		Host.Frame();
		return Log();
	}

	// What was printed since the last call.
	public static string Log()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UILabel>(name).text; }

	public static void Send(string name, string method) { Find(name).SendMessage(method); }

	public static string Click(string label)
	{
		Host.click = label;
		Host.Wait(0.1f);
		// The last label the panel showed, or null if it showed none.
		return Host.labels.LastOrDefault();
	}
}
