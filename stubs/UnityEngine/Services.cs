// Stand-in for the Unity engine (UnityEngine): resources, prefs, application, time, input, IMGUI, networking and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			switch (Path.GetExtension(file))
			{
				// A prefab yields only an empty GameObject with the file's name and its contents
				// unread. Unity loads the saved hierarchy and components.
				case ".prefab": asset = Host.Asset(new GameObject(name)); break;
				case ".wav": asset = new AudioClip(name); break;
				default: asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
			}
			return loaded[path] = asset;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are kept only in memory here, whereas Unity saves them between runs.
		/// </summary>
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");

		public static NetworkReachability internetReachability
		{
			get { return Host.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static void LoadLevel(int index) { Host.nextScene = index; }
		public static void LoadLevel(string name) { Host.nextScene = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")"); }
	}

	public static class Screen
	{
		public static int width = 800;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		internal static float time;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same sequence on every run, unlike Unity, whose seed is set
		/// randomly at startup.
		/// </summary>
		internal static System.Random random = new System.Random(1);

		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// A phone has no keyboard or joystick: its axes stay at rest.
		public static float GetAxisRaw(string axisName) { return 0; }
	}

	public static class GUI
	{
		public static GUISkin skin;
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }

		public static bool Button(string text)
		{
			if (Host.click != text) return false;
			Host.click = null;
			return true;
		}

		public static void Label(string text) { Host.labels.Add(text); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; private set; }

		public WWW(string url, WWWForm form)
		{
			try
			{
				// The POST runs synchronously and blocks, so text is ready when the constructor
				// returns. Unity's WWW works asynchronously and has text only once the request is
				// done.
				text = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result.Content.ReadAsStringAsync().Result;
			}
			catch (Exception e)
			{
				text = "";
				Debug.Log("WWW " + url + ": " + e.GetBaseException().Message);
			}
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}

	public class AndroidJavaObject
	{
		protected static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
		protected readonly string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			object v;
			return statics.TryGetValue(className + "." + fieldName, out v) ? (T)v : (T)(object)new AndroidJavaObject(fieldName);
		}

		public void SetStatic<T>(string fieldName, T val)
		{
			statics[className + "." + fieldName] = val;
			Debug.Log("Android: " + className + "." + fieldName + " = " + val);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
