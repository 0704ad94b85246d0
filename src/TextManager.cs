/*
 * Loads text entries from each listed TextAsset under Resources/Text into one static map keyed by
 * ID, then returns the English or Thai string for currentLang. Init must run before GetText.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TextManager : MonoBehaviour
{
	[NonSerialized]
	public static string currentLang = "EN";

	[NonSerialized]
	private static string[] textFiles = new string[]
	{
		"dialog1"
	};

	[NonSerialized]
	private static Dictionary<string, Text> allText = new Dictionary<string, Text>();

	public static void Init()
	{
		for (int i = 0; i < textFiles.Length; i++)
		{
			LocalizeData localizeData = new LocalizeData();
			TextAsset textAsset = Resources.Load("Text/" + textFiles[i]) as TextAsset;
			localizeData.Init(textAsset.text);
			foreach (Text text in localizeData.textList)
			{
				// A repeated ID keeps the first entry; Dictionary.Add throws on the duplicate and
				// it is only logged.
				try
				{
					allText.Add(text.ID, text);
				}
				catch (Exception)
				{
					Debug.Log("TextManager: Init: Duplicate key");
				}
			}
		}
	}

	public static string GetText(string id)
	{
		string result = null;
		// A language other than EN or TH returns null; an unknown ID throws KeyNotFoundException.
		switch (currentLang)
		{
		case "EN":
			result = allText[id].EN;
			break;
		case "TH":
			result = allText[id].TH;
			break;
		}
		return result;
	}
}
