/*
 * A delegate type that takes a turn-based match and a flag saying whether to auto-launch it.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
