using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One round of a level, as LevelData.Load reads it from the level file.
/// </summary>
public class LevelRound {
	public const string DIFFICULTY_EASY = "easy";
	public const string DIFFICULTY_MEDIUM = "medium";
	public const string DIFFICULTY_HARD = "hard";

	public string difficulty = DIFFICULTY_EASY;
	public bool canBasketMoveHorizontaly;
	public bool canBasketMoveVerticaly;
	public float basketHorizontalSpeed = 1f;
	public float basketVerticalSpeed = 1f;
	public List<RoundCondition> conditions = new List<RoundCondition>();
}
