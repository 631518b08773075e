/*
 * An enum of three ways to settle a saved-game conflict, numbered 0 to 2.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime = 0,
        UseOriginal = 1,
        UseUnmerged = 2
    }
}
