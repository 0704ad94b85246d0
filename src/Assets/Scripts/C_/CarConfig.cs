/*
 * Loads the carSlot list from XML rooted at CarConfig into this object. Init deserializes a fresh
 * instance and UpdateForType copies its fields across by reference, so the list here is the one
 * the serializer built, replacing any earlier list.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("CarConfig")]
public class CarConfig
{
	public List<CarSlotConfig> carSlot;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(CarConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as CarConfig;
		UpdateForType(typeof(CarConfig),firstpassData,this);
	}
	
	public virtual void UpdateForType(Type type, CarConfig source, CarConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
