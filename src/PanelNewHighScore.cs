/*
 * Announces a new high score. It slides the panel in, plays the cup sound and counts the label up
 * from 0 to the score over two seconds with iTween. After an eight-second idle tween it slides the
 * panel back out.
 */
using UnityEngine;

public class PanelNewHighScore : MonoBehaviour
{
    public UILabel LableHighScoreValue;

    public UISprite IconCup;
    // Use this for initialization
    public void Start()
    {

    }

    public void ShowNewHighScore(int val)
    {
        gameObject.GetComponent<TweenPosition>().Play(true);
        IconCup.GetComponent<AudioSource>().Play();
        LableHighScoreValue.text = "0";
        // The onupdate callback receives interpolated floats, so with val 1500 the label reads 750
        // after one second.
        iTween.ValueTo(gameObject, iTween.Hash("oncomplete", "OnHighScoreUpdateComplete", "onupdate", "OnUpdateHighScore", "from", 0, "to", val, "easeType", "linear", "time", 2.0f));
    }

    public void HidePanel()
    {
        gameObject.GetComponent<TweenPosition>().Play(false);
    }
    private void OnHighScoreUpdateComplete()
    {
        // A dummy tween from 0 to 10 with empty updates. It serves only as an eight-second delay
        // before its completion callback calls HidePanel.
        iTween.ValueTo(gameObject, iTween.Hash("oncomplete", "HidePanel", "onupdate", "OnUpdateEmpty", "from", 0, "to", 10, "easeType", "linear", "time", 8.0f));
    }

    void OnUpdateEmpty(float val)
    {
    }


    void OnUpdateHighScore(float val)
    {
        // The cast truncates toward zero, so 749.9 displays as 749.
        LableHighScoreValue.text = ((int)val).ToString();
    }
}
