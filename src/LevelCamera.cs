/*
 * Keeps the level's game_music sources playing or stopped to match the player's music setting, at
 * start and on each toggle-music message.
 */
using UnityEngine;

public class LevelCamera : MonoBehaviour 
{
	private AudioSource[] levelSounds;
	
	// Use this for initialization
	void Start () {
		levelSounds = gameObject.GetComponents<AudioSource>();
		
		for(int i = 0; i < levelSounds.Length; i ++){
			// Sources with other clips are left alone; a source with no clip would throw here.
			if(levelSounds[i].clip.name.Equals("game_music") && PlayerData.Instance.IsMusicOn){
				levelSounds[i].Play();
			}else if(levelSounds[i].clip.name.Equals("game_music")){
				levelSounds[i].Stop();
			}
		}
		
		Messenger.AddListener(GameEvent.TOGGLE_MUSIC, OnToggleMusic);
	}

	void OnDestroy()
	{
		// Unsubscribing stops messages reaching a destroyed object.
		Messenger.RemoveListener(GameEvent.TOGGLE_MUSIC, OnToggleMusic);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnToggleMusic()
	{
		for(int i = 0; i < levelSounds.Length; i ++){
			if(levelSounds[i].clip.name.Equals("game_music") && PlayerData.Instance.IsMusicOn){
				levelSounds[i].Play();
			}else if(levelSounds[i].clip.name.Equals("game_music")){
				levelSounds[i].Stop();
			}
		}
	}
}
