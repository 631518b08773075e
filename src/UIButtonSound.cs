/*
 * Sound toggle that mirrors SoundManager's IsSoundActive in its sprite. If a camera with an
 * AudioSource is assigned, it also mirrors the flag in that source's volume. A click flips the
 * flag, saves it through PlayerData and redraws the sprite. Update reapplies the volume every
 * frame, so the source follows the flag even when something else changes it.
 */
using UnityEngine;

public class UIButtonSound : MonoBehaviour {
  public GameObject camera;

  // Use this for initialization
	void Start () {
    gameObject.GetComponent<UIButton>().isEnabled = false;
    gameObject.GetComponent<UIButton>().normalSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().hoverSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().pressedSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().disabledSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().isEnabled = true;
    // Volume is all or nothing: 1 when sound is on, 0 when off. Without a camera or an
    // AudioSource, this step is skipped.
    if (camera != null && camera.GetComponent<AudioSource>() != null) {
      camera.GetComponent<AudioSource>().volume = SoundManager.Instance.IsSoundActive ? 1 : 0;
    }
  }

  // Update is called once per frame
  void Update() {
    if (camera != null && camera.GetComponent<AudioSource>() != null) {
      camera.GetComponent<AudioSource>().volume = SoundManager.Instance.IsSoundActive ? 1 : 0;
    }
  }

  void OnClick() {
    // The flag is flipped before it is saved and before the sprites and volume are set, so all of
    // them use the new value. Unlike the music toggle, no event is broadcast.
    SoundManager.Instance.IsSoundActive = !SoundManager.Instance.IsSoundActive;
    PlayerData.Instance.SetSound(SoundManager.Instance.IsSoundActive);
    gameObject.GetComponent<UIButton>().isEnabled = false;
    gameObject.GetComponent<UIButton>().normalSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().hoverSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().pressedSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().disabledSprite = SoundManager.Instance.IsSoundActive ? "button_sound_on" : "button_sound_off";
    gameObject.GetComponent<UIButton>().isEnabled = true;
    if (camera != null && camera.GetComponent<AudioSource>() != null) {
      camera.GetComponent<AudioSource>().volume = SoundManager.Instance.IsSoundActive ? 1 : 0;
    }
  }
}
