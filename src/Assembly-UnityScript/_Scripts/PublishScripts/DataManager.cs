/*
 * Holds the game's shared configuration and profile objects in static fields and moves them
 * between Resources, local files and a remote server. Awake creates every object once, keeps the
 * first instance across scenes and fills the configs from Resources text assets under Config.
 * Because dataPath is set last, LoadProfile, SaveProfile and ResetProfile only work after Awake.
 * Profiles come from the persistent Data folder, fall back to Resources Template assets and are
 * written back as XML. The cloud coroutines post the app key, secret and fbId to serverURL and
 * read a JSON reply whose status must be "succeeded".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

[Serializable]
public class DataManager : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static PlayerProfile player;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static CarProfile carP;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static AppConfig app;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static IAPConfig iap;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static ShareConfig share;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static CarConfig carConfig;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static EnemyConfig enemyConfig;

	[NonSerialized]
	[UnityEngine.HideInInspector]
	public static DialogConfig dialogConfig;

	/// <summary>
	/// Set only after LoadFromCloud gets a succeeded reply.
	/// </summary>
	[NonSerialized]
	public static bool loadedFromCloud;

	private string dataPath;

	private string debugMsg;

	[NonSerialized]
	private static DataManager instance;

	[NonSerialized]
	public static string fbId = "00000";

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
			player = new PlayerProfile();
			carP = new CarProfile();
			app = new AppConfig();
			iap = new IAPConfig();
			share = new ShareConfig();
			carConfig = new CarConfig();
			enemyConfig = new EnemyConfig();
			dialogConfig = new DialogConfig();
			LoadConfig();
			dataPath = Path.Combine(UnityEngine.Application.persistentDataPath, "Data");
		}
	}

	public virtual void Start()
	{
	}

	public static void LoadConfig()
	{
		app.Init(instance.ReadConfig("appconfig.xml"));
		iap.Init(instance.ReadConfig("iapconfig.xml"));
		share.Init(instance.ReadConfig("shareconfig.xml"));
		carConfig.Init(instance.ReadConfig("carconfig.xml"));
		enemyConfig.Init(instance.ReadConfig("enemyconfig.xml"));
		dialogConfig.Init(instance.ReadConfig("dialogConfig.xml"));
	}

	public static void LoadProfile()
	{
		player.Init(instance.ReadProfile("playerprofile.xml"));
		carP.Init(instance.ReadProfile("carprofile.xml"));
	}

	public static void SaveProfile()
	{
		// The Data folder is created on first save; later saves overwrite both files whole.
		if (!Directory.Exists(instance.dataPath))
		{
			Directory.CreateDirectory(instance.dataPath);
		}
		StreamWriter sw = new StreamWriter(Path.Combine(instance.dataPath, "playerprofile.xml"));
		sw.Write(player.GetXML());
		sw.Close();
		sw = new StreamWriter(Path.Combine(instance.dataPath, "carprofile.xml"));
		sw.Write(carP.GetXML());
		sw.Close();
	}

	/// <summary>
	/// Deletes every file directly in the Data folder, so the next LoadProfile falls back to the
	/// templates; the in-memory profiles are left as they are.
	/// </summary>
	public static void ResetProfile()
	{
		DirectoryInfo dir = new DirectoryInfo(instance.dataPath);
		if (!dir.Exists)
		{
			return;
		}
		FileInfo[] files = dir.GetFiles();
		for (int i = 0; i < files.Length; i++)
		{
			files[i].Delete();
		}
	}

	public virtual IEnumerator LoadFromCloud()
	{
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("app_key", app.appKey);
		form.AddField("app_secret", app.appSecret);
		form.AddField("fbid", fbId);
		var w = new UnityEngine.WWW(app.serverURL + "/storage/load", form);
		yield return w;
		UnityEngine.Application.ExternalCall("console.log", new object[] { "response to Unity = " + w.text });
		string xml = null;
		// A reply that is not a JSON object becomes an empty Hashtable, whose missing status reads
		// as null, so nothing changes.
		IDictionary result = MiniJSONDecode.Json.Deserialize(w.text) as IDictionary ?? new Hashtable();
		if (Equals(result["status"], "succeeded"))
		{
			// MiniJSON stores whole numbers as long, and Equals on boxed values needs matching
			// types, so the literal is 0L. When the server has no rows, the local or template
			// profile is loaded and then uploaded.
			if (Equals(result["num_rows"], 0L))
			{
				xml = ReadProfile("playerprofile.xml");
				player.Init(xml);
				StartCoroutine(SaveToCloud());
			}
			else
			{
				// Otherwise the first row holds the profile XML.
				IList rows = result["data"] as IList;
				xml = Convert.ToString(rows[0]);
				player.Init(xml);
			}
			loadedFromCloud = true;
		}
	}

	public virtual IEnumerator SaveToCloud()
	{
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("app_key", app.appKey);
		form.AddField("app_secret", app.appSecret);
		form.AddField("fbid", fbId);
		form.AddField("profiles[]", player.GetXML());
		var w = new UnityEngine.WWW(app.serverURL + "/storage/save", form);
		yield return w;
		IDictionary result = MiniJSONDecode.Json.Deserialize(w.text) as IDictionary ?? new Hashtable();
		if (Equals(result["status"], "succeeded"))
		{
		}
	}

	public virtual IEnumerator ResetCloudData()
	{
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("app_key", app.appKey);
		form.AddField("app_secret", app.appSecret);
		form.AddField("fbid", fbId);
		var w = new UnityEngine.WWW(app.serverURL + "/storage/remove", form);
		yield return w;
		// Uploads the current profile once the remove request finishes, whatever its reply.
		StartCoroutine(SaveToCloud());
	}

	private string ReadProfile(string fileName)
	{
		string xml;
		if (File.Exists(Path.Combine(dataPath, fileName)))
		{
			StreamReader sr = new StreamReader(Path.Combine(dataPath, fileName));
			xml = sr.ReadToEnd();
			sr.Close();
		}
		else
		{
			// With no saved file, "playerprofile.xml" loads the Resources asset
			// Template/playerprofile, since Resources.Load takes paths without extensions.
			string prefix = fileName.Substring(0, fileName.LastIndexOf("."));
			UnityEngine.TextAsset ta = UnityEngine.Resources.Load("Template/" + prefix) as UnityEngine.TextAsset;
			xml = ta.text;
		}
		return xml;
	}

	private string ReadConfig(string fileName)
	{
		// The file name must contain a dot; a missing asset leaves ta null, and the .text read
		// throws.
		string prefix = fileName.Substring(0, fileName.LastIndexOf("."));
		UnityEngine.TextAsset ta = UnityEngine.Resources.Load("Config/" + prefix) as UnityEngine.TextAsset;
		return ta.text;
	}
}
