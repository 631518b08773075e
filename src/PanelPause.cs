/*
 * Shows or hides the pause overlay and its shared background in response to game-state calls. A
 * gate flag blocks the overlay between a round's completion and the next round start, resume,
 * restart or game over.
 */
using UnityEngine;

public class PanelPause : MonoBehaviour
{
    private bool _isShown;
    private UISprite _panelBackground;
    /// <summary>
    /// Cleared only by OnRoundComplete, so a pause request during the round-complete screen is
    /// ignored.
    /// </summary>
    private bool _canDisplay = true;
    void Start()
    {
        _panelBackground = GameObject.Find("HUDPanelsBackground").GetComponent<UISprite>();
    }

    public void OnGameOver()
    {
        _canDisplay = true;
    }

    public void OnRoundComplete()
    {
        _canDisplay = false;
    }

    public void OnRoundStart()
    {
        _canDisplay = true;
    }

    public void OnGamePaused()
    {
        // Shows the overlay only when it's allowed and not already up, so repeated pause calls do
        // not replay the tween.
        if (_canDisplay && !_isShown)
        {
            _isShown = true;
            gameObject.GetComponent<TweenTransform>().Play(true);
            _panelBackground.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Resume and restart behave the same way: they clear both flags, reverse the tween and hide
    /// the shared background.
    /// </summary>
    public void OnGameResumed()
    {
        _isShown = false;
        _canDisplay = true;
        gameObject.GetComponent<TweenTransform>().Play(false);
        _panelBackground.alpha = 0.0f;
    }

    public void OnGameRestart()
    {
        _isShown = false;
        _canDisplay = true;
        gameObject.GetComponent<TweenTransform>().Play(false);
        _panelBackground.alpha = 0.0f;
    }
}
