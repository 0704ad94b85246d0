/*
 * Holds a list of share objects and a leaderboard ID, loaded from and saved as XML. Init(string)
 * deserializes into a temporary instance, then UpdateForType copies each instance field onto this
 * one.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("ShareConfig")]
public class ShareConfig
{
	[XmlArray("ShareObjects")]
	[XmlArrayItem("ShareObject")]
	public List<ShareObject> objects;
	/// <summary>
	/// Serialized as a child element, and null after loading XML that omits it.
	/// </summary>
	public string LeaderboardID;
	
	public ShareConfig()
	{
		objects = new List<ShareObject>();
	}
	
	public virtual void Init()
	{}
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(ShareConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
        var firstpassData = serializer.Deserialize(reader) as ShareConfig;
		UpdateForType(typeof(ShareConfig),firstpassData,this);
	}
	
	public virtual string GetXML()
	{
		var serializer = new XmlSerializer(typeof(ShareConfig));
		var sw = new StringWriter();
		serializer.Serialize(sw,this);
		// StringWriter reports UTF-16, so the returned text declares encoding utf-16.
		return sw.ToString();
	}
	
	public virtual void UpdateForType(Type type, ShareConfig source, ShareConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
