/*
 * Reads a level's ID and rounds from an XML text asset under Resources.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Xml;

[XmlRoot("LevelData")]
public class LevelData {
	[XmlAttribute("ID")]
	public string ID;
	
	[XmlArray("LevelRounds")]
	[XmlArrayItem("LevelRound")]
	public List<LevelRound> Rounds = new List<LevelRound>();
	
	public static LevelData Load(string path)
	{
		// A missing or non-text asset gives null, and xml.text then throws.
		TextAsset xml = Resources.Load(path) as TextAsset; 
		XmlDocument doc = new XmlDocument(); 
		// With no resolver, external entities and DTDs are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(xml.text); 
		XmlReader reader = new XmlNodeReader(doc); 
		XmlSerializer serializer = new XmlSerializer(typeof(LevelData)); 
		
		return  serializer.Deserialize(reader) as LevelData; 
	}
}
