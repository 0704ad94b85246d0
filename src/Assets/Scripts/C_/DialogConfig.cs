/*
 * Loads the dialogSlot list of text entries from XML rooted at DialogConfig. Init parses into a
 * temporary instance with external resolution turned off, then copies each instance field onto
 * this object, replacing its earlier list with the parsed one.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("DialogConfig")]
public class DialogConfig
{
	public List<DialogSlot> dialogSlot;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(DialogConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as DialogConfig;
		UpdateForType(typeof(DialogConfig),firstpassData,this);
	}
	
	public virtual void UpdateForType(Type type, DialogConfig source, DialogConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
