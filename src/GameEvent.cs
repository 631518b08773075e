using UnityEngine;

/// <summary>
/// Events are passed to the Messenger as these string constants.
/// </summary>
public class GameEvent {
	public const string GAME_CONTINUED = "GAME_CONTINUED";
	public const string TOGGLE_MUSIC = "TOGGLE_MUSIC";
	public const string GAME_ACTION = "GAME_ACTION";
}
