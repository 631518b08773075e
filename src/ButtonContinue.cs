using UnityEngine;

public class ButtonContinue : UIButton {

  // Use this for initialization
  void Start() {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  void OnClick() {
    // Only broadcasts; listeners for GAME_CONTINUED do the actual resume.
    Messenger.Broadcast(GameEvent.GAME_CONTINUED);
  }
}
