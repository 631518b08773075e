/*
 * Music toggle whose sprite reflects SoundManager's IsMusicActive. Start sets the sprite from the
 * current state. A click flips the state, saves it through PlayerData, redraws the sprite and
 * broadcasts TOGGLE_MUSIC.
 */
using UnityEngine;

public class UIButtonMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // All four state sprites get the same name, so the look does not change on hover, press or
    // disable. The button is disabled before the swap and re-enabled after it.
    gameObject.GetComponent<UIButton>().isEnabled = false;
    gameObject.GetComponent<UIButton>().normalSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().hoverSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().pressedSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().disabledSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().isEnabled = true;
  }
	
  // Update is called once per frame
  void Update() {

  }

  void OnClick() {
    // The flag is flipped first, and the save and the sprites then read the new value; for
    // example, turning music off saves false and sets button_music_off.
    SoundManager.Instance.IsMusicActive = !SoundManager.Instance.IsMusicActive;
    PlayerData.Instance.SetMusic(SoundManager.Instance.IsMusicActive);
    gameObject.GetComponent<UIButton>().isEnabled = false;
    gameObject.GetComponent<UIButton>().normalSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().hoverSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().pressedSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().disabledSprite = SoundManager.Instance.IsMusicActive ? "button_music_on" : "button_music_off";
    gameObject.GetComponent<UIButton>().isEnabled = true;
    // The broadcast comes last, so listeners read the already updated IsMusicActive.
    Messenger.Broadcast(GameEvent.TOGGLE_MUSIC);
  }
}
