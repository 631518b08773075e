/*
 * Sign-in button for Google Play Games. Depending on whether the local user is authenticated, it
 * shows either itself or the achievements and leaderboards buttons. A click disables the main menu
 * and shows a signing-in message. The authentication callback then swaps the visible buttons,
 * reports the outcome to PlayerData and re-enables the menu.
 */
using UnityEngine;

public class UIButtonGoogleGames : MonoBehaviour {
  public UIButton ButtonAchievements;
  public UIButton ButtonLeaderboards;

  private PanelMessages _panelMessages;
  private PanelMainMenu _panelMainMenu;

	// Use this for initialization
	void Start() {
    _panelMessages = GameObject.Find("PanelMessages").GetComponent<PanelMessages>();
    _panelMainMenu = GameObject.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
    // The two states exclude each other: when signed in, this button is hidden and the other two
    // are shown; otherwise it is the reverse.
    if (Social.localUser.authenticated) {
      ButtonAchievements.gameObject.SetActive(true);
      ButtonLeaderboards.gameObject.SetActive(true);
      this.gameObject.SetActive(false);
    }
    else {
      ButtonAchievements.gameObject.SetActive(false);
      ButtonLeaderboards.gameObject.SetActive(false);
      this.gameObject.SetActive(true);
    }
	}
  private void OnClick() {
    _panelMainMenu.DisableButtons();
    _panelMessages.ShowMessage(Localization.Get("msg_google_signing_in"));
    _panelMessages.HideButton();
    // The menu stays disabled until this callback runs, so every outcome must reach the
    // EnableButtons call below.
    Social.localUser.Authenticate((bool success) =>
    {
      if (success) {
        ButtonAchievements.gameObject.SetActive(true);
        ButtonLeaderboards.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        _panelMessages.HideMessage();
        PlayerData.Instance.AuthenticationSucceded();
      }
      else {
        ButtonAchievements.gameObject.SetActive(false);
        ButtonLeaderboards.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        _panelMessages.ShowMessage(Localization.Get("msg_google_sign_in_failed"));
        _panelMessages.ShowButton();
        PlayerData.Instance.AuthenticationFailed();
      }
      // This runs on both success and failure, so the menu is restored either way.
      _panelMainMenu.EnableButtons();
    });
  }
}
