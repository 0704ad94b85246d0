/*
 * A record serialized as XML, with Part in an attribute and Index and Status in child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class Slot
{
	[XmlAttribute("Part")]
	public string Part;
	public int Index;
	public string Status;
	
	public Slot()
	{}
	
	public Slot(string part, int index, string status)
	{
		Part = part;
		Index = index;
		Status = status;
	}
}
