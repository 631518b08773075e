/*
 * Shows the round-complete overlay with the round's score and number, and hides it again when the
 * next round starts. The background sprite is shared with other HUD panels.
 */
using UnityEngine;

public class PanelRoundComplete : MonoBehaviour
{
    private UILabel _labelRoundScore;
    private UILabel _labelRound;
    private UISprite _panelBackground;

    // Use this for initialization
    private void Start()
    {
        // All three objects are found by global scene name, so these names must stay unique in the
        // scene.
        _labelRoundScore = GameObject.Find("LabelRoundPoints").GetComponent<UILabel>();
        _labelRound = GameObject.Find("LabelCurrentRound").GetComponent<UILabel>();
        _panelBackground = GameObject.Find("HUDPanelsBackground").GetComponent<UISprite>();
    }

    private void OnDestroy()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnRoundComplete(ScoreUpdateData sd)
    {
        // The "0" format prints whole numbers with no group separators, so a score of 12500 shows
        // as 12500.
        _labelRoundScore.text = sd.Score.ToString("0");
        _labelRound.text = sd.Rounds.ToString("0");
        // The shared HUD background is turned fully opaque while the overlay is up, and
        // OnNextRound makes it transparent again.
        _panelBackground.alpha = 1.0f;
        gameObject.GetComponent<TweenTransform>().Play(true);
    }
    public void OnNextRound()
    {
        _panelBackground.alpha = 0.0f;
        gameObject.GetComponent<TweenTransform>().Play(false);
    }
}
