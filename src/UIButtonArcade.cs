/*
 * SetGameMode stores Arcade as the selected mode on the Game singleton.
 */
using UnityEngine;

public class UIButtonArcade : MonoBehaviour {

  public void SetGameMode() {
    Game.Instance.SelectedMode = GameMode.Arcade;
  }

}
