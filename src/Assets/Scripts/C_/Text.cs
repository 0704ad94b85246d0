/*
 * One localized string, with ID as an XML attribute and EN and TH as child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class Text
{
	[XmlAttribute("ID")]
	public string ID;
	public string EN;
	public string TH;
	
	public Text()
	{}
	
	public Text(string _id, string _en, string _th)
	{
		ID = _id;
		EN = _en;
		TH = _th;
	}
}
