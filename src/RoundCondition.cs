using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A goal of a round: conditionType names what LevelManager.OnGameAction counts ("hits" or
/// "tries"). CurrentValue is kept during play and is not read from the level file.
/// </summary>
public class RoundCondition {
	public string conditionType;
	public int requiredValue;

	[XmlIgnore]
	public int CurrentValue;
}
