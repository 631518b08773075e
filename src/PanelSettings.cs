/*
 * Runs the settings panel. It animates in and out with TweenPosition groups, highlights the active
 * language, and offers a Google Play Games sign-out button that is visible only while a user is
 * authenticated. When the panel is shown, Escape hides it and replays the main menu's entry
 * tweens. IsShown is driven by the Shown and Hidden calls and cleared by HideSettings.
 */
using UnityEngine;

public class PanelSettings : MonoBehaviour
{
    
    PanelMainMenu _mainMenuPanel;
    private UIButton _buttonGPGSignOut;


    private bool _isShown;
    // Use this for initialization
    void Start()
    {
        _mainMenuPanel = GameObject.Find("PanelMainMenu").GetComponent<PanelMainMenu>();
        _buttonGPGSignOut = GameObject.Find("PanelSettings/ButtonGPGSignOut").GetComponent<UIButton>();
        // The language highlight is refreshed once at start; it must be called again after the
        // language changes to stay correct.
        UpdateLanguageButtons();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored until Shown has been called, so a press during the opening tween
            // does nothing.
            if (_isShown)
            {
                HideSettings();
                _mainMenuPanel.ShowMenu();
            }
        }
    }

    /// <summary>
    /// The button whose LanguageID equals Localization.language is drawn fully opaque and every
    /// other button at half alpha. UpdateColor(true) applies the new default colour at once instead
    /// of tweening to it.
    /// </summary>
    public void UpdateLanguageButtons()
    {
        LanguageButton[] langButtons;
        langButtons = gameObject.GetComponentsInChildren<LanguageButton>();

        for (int i = 0; i < langButtons.Length; i++)
        {
            if (Localization.language.Equals(langButtons[i].LanguageID))
            {
                langButtons[i].gameObject.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                langButtons[i].gameObject.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
            }
            langButtons[i].gameObject.GetComponent<UIButton>().UpdateColor(true);
        }
    }
    /// <summary>
    /// Signs out of Play Games, tells PlayerData, and hides the sign-out button so that it matches
    /// the new signed-out state.
    /// </summary>
    public void LogoutUser()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        PlayerData.Instance.OnUserSignOut();
        _buttonGPGSignOut.gameObject.SetActive(false);
    }
    public void Hidden()
    {
        _isShown = false;
    }

    public void Shown()
    {
        _isShown = true;
    }

    public void ShowSettings()
    {
        // The button is shown only when Social.localUser is authenticated, and the check runs each
        // time the panel opens.
        _buttonGPGSignOut.gameObject.SetActive(Social.localUser.authenticated);

        TweenPosition[] tweens;
        // GetComponents looks only at this object, not its children, so every tween group lives on
        // the panel itself.
        tweens = gameObject.GetComponents<TweenPosition>();

        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].tweenGroup == 1)
            {
                // The duration is restored to one second because HideSettings zeroes it for this
                // group.
                tweens[i].duration = 1.0f;
                tweens[i].ResetToBeginning();
                tweens[i].PlayForward();
            }
        }
    }

    /// <summary>
    /// Clears IsShown at once. Group-1 tweens get zero duration, and group-2 tweens replay from
    /// their start to move the panel out.
    /// </summary>
    public void HideSettings()
    {
        _isShown = false;

        TweenPosition[] tweens;
        tweens = gameObject.GetComponents<TweenPosition>();

        for (int i = 0; i < tweens.Length; i++)
        {
            if (tweens[i].tweenGroup == 1)
            {
                tweens[i].duration = 0f;
            }
            else if (tweens[i].tweenGroup == 2)
            {
                tweens[i].ResetToBeginning();
                tweens[i].PlayForward();
            }
        }

    }
}
