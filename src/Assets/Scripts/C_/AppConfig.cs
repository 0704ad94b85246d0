/*
 * Loads a key, secret and server URL from an XML string rooted at AppConfig: Init deserializes a
 * temporary copy, then UpdateForType copies each instance field onto this object, so existing
 * references see the new values.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[XmlRoot("AppConfig")]
public class AppConfig
{
	public string appKey;
	public string appSecret;
	public string serverURL;
	
	public virtual void Init(string xml)
	{
		var serializer = new XmlSerializer(typeof(AppConfig));
		var reader = new XmlTextReader(new StringReader(xml));
		// With a null resolver, external entities or DTDs named in the XML are not fetched.
		reader.XmlResolver = null;
		var firstpassData = serializer.Deserialize(reader) as AppConfig;
		UpdateForType(typeof(AppConfig),firstpassData,this);
	}
	
	public virtual void UpdateForType(Type type, AppConfig source, AppConfig destination)
	{
		var infos = type.GetFields(System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance);
		foreach (var info in infos)
		{
			info.SetValue(destination,info.GetValue(source));
		}
	}
}
