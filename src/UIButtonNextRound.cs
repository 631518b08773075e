/*
 * Caches the scene's LevelManager, found by name in Start; a click starts the next round through
 * it.
 */
using UnityEngine;

public class UIButtonNextRound : MonoBehaviour {
  LevelManager _levelManager;
	void Start () {
    _levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}

  private void OnClick() {
    _levelManager.OnStartNextRound();
  }
}
