/*
 * Keeps the slotList as XML rooted at CarProfile, in both directions: Init deserializes a
 * temporary profile and copies its fields onto this one, while GetXML serializes this object back
 * to a string, so Init(GetXML()) restores the same public data. Malformed XML or a different root
 * makes Deserialize throw.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("CarProfile")]
public class CarProfile
{
	public List<SlotCar> slotList;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(CarProfile));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as CarProfile;
		UpdateForType(typeof(CarProfile),firstpassData,this);
	}
	
	public virtual string GetXML()
	{
		var serializer = new XmlSerializer(typeof(CarProfile));
		var sw = new StringWriter();
		serializer.Serialize(sw,this);
		return sw.ToString();
	}
	
	public virtual void UpdateForType(Type type, CarProfile source, CarProfile destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
