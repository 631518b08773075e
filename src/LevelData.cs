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
	
	/// <summary>
	/// The path is relative to a Resources folder, without the file extension.
	/// </summary>
	public static LevelData Load(string path)
	{
		TextAsset _xml = Resources.Load(path) as TextAsset; 
		XmlDocument _doc = new XmlDocument(); 
		// With no resolver, external DTDs and entities are never fetched while parsing.
		_doc.XmlResolver = null;
		_doc.LoadXml(_xml.text); 
		XmlReader _reader = new XmlNodeReader(_doc); 
		XmlSerializer _serializer = new XmlSerializer(typeof(LevelData)); 
		
		return  _serializer.Deserialize(_reader) as LevelData; 
	}
}
