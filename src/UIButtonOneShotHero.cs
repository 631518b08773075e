/*
 * SetGameMode stores OneShotHero as the selected mode on the Game singleton.
 */
using UnityEngine;

public class UIButtonOneShotHero : MonoBehaviour {

  public void SetGameMode() {
    Game.Instance.SelectedMode = GameMode.OneShotHero;
  }

}
