/// <summary>
/// Compile-time string constants holding ids for three achievements and one leaderboard, read
/// through the class name without an instance.
/// </summary>
public class Settings {

	public const string AchievementToReveal = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string AchievementToUnlock = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string AchievementToIncrement = "PLACEHOLDER - PUT YOUR ACHIEVEMENT ID HERE";
	public const string Leaderboard = "PLACEHOLDER - PUT YOUR LEADERBOARD ID HERE";
}
