/*
 * On click, opens the Google Play Games leaderboards screen through the platform singleton.
 */
using UnityEngine;
using GooglePlayGames;

public class UIButtonLeaderboards : MonoBehaviour {

  // Use this for initialization
  void Start() {

  }

  private void OnClick() {
    PlayGamesPlatform.Instance.ShowLeaderboardUI();
  }
}
