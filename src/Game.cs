/*
 * Holds the chosen level and game mode in one lazily created, shared instance.
 */
using UnityEngine;

public class Game {
	private static Game _instance;

	public int SelectedLevel;

	public string SelectedMode = GameMode.OneShotHero;
	
	public static Game Instance 
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = new Game();
			}
			return _instance;
		}
	}
	
}
