using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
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
		string[] array = textFiles;
		int num = array.Length;
		for (int i = 0; i < num; i++)
		{
			LocalizeData localizeData = new LocalizeData();
			TextAsset textAsset = Resources.Load("Text/" + array[i]) as TextAsset;
			localizeData.Init(textAsset.text);
			foreach (object current in localizeData.textList)
			{
				Text text = (Text)current;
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
