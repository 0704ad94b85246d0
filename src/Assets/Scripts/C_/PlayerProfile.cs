/*
 * Stores a player's slots, achievement names and three integer counters, and round-trips them
 * through XML. Init(string) deserializes into a fresh instance and copies every instance field
 * onto this object via UpdateForType, so the lists are replaced by the parsed ones rather than
 * merged.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("PlayerProfile")]
public class PlayerProfile
{
	[XmlArray("Slots")]
	[XmlArrayItem("Slot")]
	public List<Slot> slotList;
	[XmlArray("Achievements")]
	[XmlArrayItem("Achievement")]
	public List<string> achievements;
	
	public int playerScore;
	public int playerLastScore;
	public int playerGold;
	
	public PlayerProfile()
	{
		slotList = new List<Slot>();
		achievements = new List<string>();
	}
	
	public virtual void Init()
	{
	}
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(PlayerProfile));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
        var firstpassData = serializer.Deserialize(reader) as PlayerProfile;
		// Fields missing from the XML keep the temporary's defaults, so an absent playerGold
		// arrives here as 0.
		UpdateForType(typeof(PlayerProfile),firstpassData,this);
	}
	
	public virtual string GetXML()
	{
		var serializer = new XmlSerializer(typeof(PlayerProfile));
		var sw = new StringWriter();
		serializer.Serialize(sw,this);
		return sw.ToString();
	}
	
	public virtual void UpdateForType(Type type, PlayerProfile source, PlayerProfile destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
