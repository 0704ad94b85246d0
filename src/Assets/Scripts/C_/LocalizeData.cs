/*
 * Holds localized text entries and turns them to and from XML. Init(string) parses XML into a
 * temporary instance, then UpdateForType copies each instance field onto this one by reflection,
 * and GetXML serializes the current state back to text.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("LocalizeData")]
public class LocalizeData
{
	[XmlArray("List")]
	[XmlArrayItem("Text")]
	public List<Text> textList;
	
	public LocalizeData()
	{
		textList = new List<Text>();
	}
	
	public virtual void Init()
	{
		// Each call appends, so calling Init twice leaves two "welcome" entries.
		textList.Add(new Text("welcome","English","Thai"));
	}
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(LocalizeData));
		var reader = new XmlTextReader(new StringReader(xml));
		// Clearing the resolver stops the reader from fetching external DTDs or entities named in
		// the XML.
		reader.XmlResolver = null;
        var firstpassData = serializer.Deserialize(reader) as LocalizeData;
		UpdateForType(typeof(LocalizeData),firstpassData,this);
	}
	
	public virtual string GetXML()
	{
		var serializer = new XmlSerializer(typeof(LocalizeData));
		var sw = new StringWriter();
		serializer.Serialize(sw,this);
		return sw.ToString();
	}
	
	public virtual void UpdateForType(Type type, LocalizeData source, LocalizeData destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
