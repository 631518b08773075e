/*
 * Fixed tuning values for game modes, scoring, time returns, coin conversion and catapult forces;
 * being const, they are copied into each caller at compile time.
 */
using UnityEngine;

public class GameConfig {
	public const float TimeInTimeAttack = 60f;
	public const int TriesPerRound = 10;
	public const int BallsInArcade = 10;
	public const int BallsInHero = 1;
	public const int PointsRegular = 20;
	public const int PointsClean = 40;
	public const int TimeReturnRegular = 3;
	public const int TimeReturnClean = 5;
	public const float PointToCoinConversionRate = 0.2f;
	public const float CatapultMaxForwardForce = 35f;
	public const float CatapultUpForce = 11.75f;
	public const float CatapultMaxAdditionalUpForce = 4f;
}
