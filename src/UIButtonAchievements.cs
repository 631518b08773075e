/*
 * On click, opens the Google Play Games achievements screen through the platform singleton.
 */
using UnityEngine;
using GooglePlayGames;

public class UIButtonAchievements : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

  private void OnClick() {
    PlayGamesPlatform.Instance.ShowAchievementsUI();
  }
}
