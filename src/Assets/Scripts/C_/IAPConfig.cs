/*
 * Loads the items list of IAPItem credits from XML rooted at IAPConfig. Init reads the string with
 * a resolver-free XmlTextReader, deserializes a temporary IAPConfig and copies its fields onto
 * this object; invalid XML throws from Deserialize and leaves this object unchanged.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("IAPConfig")]
public class IAPConfig
{
	public List<IAPItem> items;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(IAPConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as IAPConfig;
		UpdateForType(typeof(IAPConfig),firstpassData,this);
	}
	
	public virtual void UpdateForType(Type type, IAPConfig source, IAPConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
