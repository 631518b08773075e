/*
 * SetGameMode stores TimeAttack as the selected mode on the Game singleton.
 */
using UnityEngine;

public class UIButtonTimeAttack : MonoBehaviour {

  public void SetGameMode() {
    Game.Instance.SelectedMode = GameMode.TimeAttack;
  }

}
