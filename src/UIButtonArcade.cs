using UnityEngine;

public class UIButtonArcade : MonoBehaviour {

  public void SetGameMode() {
    // The mode string must match whatever the game reads from SelectedMode; no constant ties them
    // together.
    Game.Instance.SelectedMode = "Arcade";
  }

}
