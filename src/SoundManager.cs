/*
 * One lazily created shared instance holding music and sound switches, both on by default.
 */
using UnityEngine;

public class SoundManager {
	private static SoundManager _instance;
	
	public static SoundManager Instance 
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = new SoundManager();
			}
			return _instance;
		}
	}
	
	public bool IsMusicActive = true;
	public bool IsSoundActive = true;
}
