/*
 * Runs the game from the console in place of the engine loop: Main sets the invariant culture,
 * registers scenes, loads scene 0, then hands each input line to Run until input ends or a line
 * reads quit. Run dispatches on the first word to Host actions or to the reflection helpers Send
 * and Call, which turn text arguments into typed values. Main catches any exception from a command
 * and prints only its innermost message, so one bad line does not end the session.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: plays Unity's part. It loads scene 0 and passes on what the player or the device does, one command a line.
public static class Program
{
	public static void Main()
	{
		// Keeps Convert.ChangeType and the "0.00" formats in Show from depending on the machine's
		// locale, such as one that uses a comma as the decimal separator.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Host.Load(0);
		Console.WriteLine("Street Race: commands wait S, send OBJECT METHOD [ARG], call TYPE.METHOD [ARGS], touch X, hit|enter|exit A B, toggle NAME, click LABEL, load SCENE, offline, online, show, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			// Echoes piped commands so a transcript shows each command above its output.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetBaseException().Message);
			}
		}
	}

	public static void Run(string line)
	{
		// Splits into at most three parts, and the last part keeps its spaces: "send A M 5" gives
		// send, A and "M 5", and the send case splits "M 5" again into method and argument.
		string[] w = line.Trim().Split(' ', 3);
		switch (w[0])
		{
			case "wait": Host.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "send": Send(Find(w[1]), w[2].Split(' ', 2)); break;
			// Drops "call " and passes the whole rest, since Call needs every argument, not just
			// three words.
			case "call": Call(line.Trim().Substring(5)); break;
			case "touch": Host.Touch(float.Parse(w[1], CultureInfo.InvariantCulture)); Host.Frame(); break;
			case "hit": Host.Hit(Find(w[1]), Find(w[2])); break;
			case "enter": Host.Enter(Find(w[1]), Find(w[2])); break;
			case "exit": Host.Exit(Find(w[1]), Find(w[2])); break;
			case "toggle": UIToggle t = Find(w[1]).GetComponent<UIToggle>(); t.value = !t.value; break;
			// Keeps the full label after "click ", spaces included.
			case "click": Host.click = line.Trim().Substring(6); Host.Wait(0.1f); break;
			case "load": Host.Load(w[1]); Host.Frame(); break;
			case "offline": Host.offline = true; break;
			case "online": Host.offline = false; break;
			case "show": Show(); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	private static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	/// <summary>
	/// With an argument, the text is converted to the parameter type of the first one-parameter
	/// method of that name found on the object's components; if none matches, the raw string is
	/// sent.
	/// </summary>
	private static void Send(GameObject target, string[] message)
	{
		if (message.Length == 1)
		{
			target.SendMessage(message[0]);
			return;
		}
		MethodInfo m = Methods(Host.Components(target)).FirstOrDefault(x => x.Name == message[0] && x.GetParameters().Length == 1);
		target.SendMessage(message[0], m == null ? message[1] : Convert.ChangeType(message[1], m.GetParameters()[0].ParameterType));
	}

	private static MethodInfo[] Methods(object[] components)
	{
		return components.SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).ToArray();
	}

	private static void Call(string text)
	{
		string[] w = text.Split(' ');
		int dot = w[0].LastIndexOf('.');
		// TYPE is looked up in the assembly holding DataManager, then again with a UnityEngine.
		// prefix; the method must be public static with exactly as many parameters as words given,
		// and the word null passes a null argument.
		Type type = typeof(DataManager).Assembly.GetType(w[0].Substring(0, dot)) ?? typeof(DataManager).Assembly.GetType("UnityEngine." + w[0].Substring(0, dot));
		MethodInfo m = type.GetMethods(BindingFlags.Static | BindingFlags.Public).First(x => x.Name == w[0].Substring(dot + 1) && x.GetParameters().Length == w.Length - 1);
		object[] args = m.GetParameters().Select((p, i) => w[i + 1] == "null" ? null : Convert.ChangeType(w[i + 1], p.ParameterType)).ToArray();
		object result = m.Invoke(null, args);
		if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (result ?? "null"));
	}

	public static void Show()
	{
		Console.WriteLine("[" + Host.scene + "]");
		foreach (GameObject go in Host.Live().Where(g => g.activeInHierarchy))
		{
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UISlider slider = go.GetComponent<UISlider>();
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (label != null) Console.WriteLine("  " + go.name + ": " + label.text);
			if (sprite != null) Console.WriteLine("  " + go.name + ": [" + sprite.spriteName + "] " + sprite.fillAmount.ToString("0.00"));
			if (slider != null) Console.WriteLine("  " + go.name + ": " + slider.sliderValue.ToString("0.00"));
			if (toggle != null) Console.WriteLine("  " + go.name + ": " + (toggle.value ? "on" : "off"));
		}
		foreach (string text in Host.labels) Console.WriteLine("  | " + text);
	}
}
