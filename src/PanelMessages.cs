/*
 * Fades a message panel in and out with its TweenAlpha and shows an OK button that is wired to
 * HideMessage.
 */
using UnityEngine;

public class PanelMessages : MonoBehaviour
{
    private GameObject _button;
    private UILabel _label;

    // Use this for initialization
    void Start()
    {
        // Starts the panel at the fade's start value, so the first ShowMessage fades in from
        // there.
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        _label = gameObject.GetComponentInChildren<UILabel>();
        _button = GameObject.Find("PanelMessages/PanelButton");
    }

    /// <summary>
    /// Reuses whatever text the label already holds. It also shows the OK button, and ShowButton
    /// then overrides the centred pivot with Top.
    /// </summary>
    public void ShowMessage()
    {
        _label.pivot = UIWidget.Pivot.Center;
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.GetComponent<TweenAlpha>().PlayForward();

        ShowButton();
    }
    /// <summary>
    /// Sets new text but does not touch the button, which stays in whatever state it was left in.
    /// Callers that want it, such as LevelSelectButton, call ShowButton afterwards.
    /// </summary>
    public void ShowMessage(string txt)
    {
        _label.text = txt;
        _label.pivot = UIWidget.Pivot.Center;
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// The HideMessage handler is added to the OK button once, however often this is called.
    /// </summary>
    public void ShowButton()
    {
        _button.SetActive(true);
        // The button is found again by path here instead of through the cached _button.
        UIButton buttonOK = GameObject.Find("PanelMessages/PanelButton").GetComponent<UIButton>();
        EventDelegate.Add(buttonOK.onClick, new EventDelegate(this, "HideMessage"));
        _label.pivot = UIWidget.Pivot.Top;
    }

    public void HideButton()
    {
        _button.SetActive(false);
    }

    /// <summary>
    /// Plays the fade in reverse; the OK button stays active.
    /// </summary>
    public void HideMessage()
    {
        gameObject.GetComponent<TweenAlpha>().PlayReverse();
    }

}
