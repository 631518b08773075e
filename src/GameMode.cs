/*
 * String constants naming the three game modes, used as mode identifiers.
 */
using UnityEngine;

public class GameMode {
	public const string Arcade = "Arcade";
	public const string TimeAttack = "Time_Attack";
	public const string OneShotHero = "One_Shot_Hero";
}
