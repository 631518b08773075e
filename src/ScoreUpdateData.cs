/*
 * Plain bundle of score, ball, round and multiplier values passed together.
 */
using UnityEngine;

public class ScoreUpdateData {
	public int BallsLeft;
	public int Hits;
	public int Score;
	public int Coins;
	public int Rounds;
	public int TriesLeft;
	public int Multiplier;
	public float MultiplierFill;
}
