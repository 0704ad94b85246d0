/*
 * Loads enemy cars from XML rooted at EnemyConfig into carSlot, a list of EnemySlotConfig entries
 * even though the field shares CarConfig's name. Init deserializes a temporary instance and
 * UpdateForType copies every instance field onto this object, so the parsed list replaces the old
 * one.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("EnemyConfig")]
public class EnemyConfig
{
	public List<EnemySlotConfig> carSlot;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(EnemyConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as EnemyConfig;
		UpdateForType(typeof(EnemyConfig),firstpassData,this);
	}
	
	public virtual void UpdateForType(Type type, EnemyConfig source, EnemyConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
