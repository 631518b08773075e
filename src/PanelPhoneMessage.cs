/*
 * Fades and slides a phone-message panel. Its label and its confirm and cancel buttons are found
 * by paths under the PanelMessages object, not under this object. It can also open the device
 * dialer with a tel: URL.
 */
using UnityEngine;

public class PanelPhoneMessage : MonoBehaviour
{
    private GameObject _buttonConfirm;
    private GameObject _buttonCancel;
    private UILabel _label;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        _label = GameObject.Find("PanelMessages/LabelMessage").GetComponentInChildren<UILabel>();
        _buttonConfirm = GameObject.Find("PanelMessages/ButtonConfirm");
        _buttonCancel = GameObject.Find("PanelMessages/ButtonCancel");
        // Called at the end of Start, so the panel begins in its hidden pose, with both tweens
        // played in reverse.
        HideMessage();
    }

    /// <summary>
    /// Plays both the fade and the slide forward. The text overload below only fades, so it relies
    /// on the panel already being slid in.
    /// </summary>
    public void ShowMessage()
    {
        _label.pivot = UIWidget.Pivot.Center;
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.GetComponent<TweenAlpha>().PlayForward();
        gameObject.GetComponent<TweenPosition>().PlayForward();
    }

    public void DialNumber()
    {
        // Application.OpenURL passes the tel: scheme to the platform, which normally opens the
        // phone dialer.
        Application.OpenURL("tel://+15555550100");
    }

    public void ShowMessage(string txt)
    {
        _label.text = txt;
        _label.pivot = UIWidget.Pivot.Center;
        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        gameObject.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Deactivates both buttons; nothing in this class activates them again.
    /// </summary>
    public void HideButtons()
    {
        _buttonConfirm.SetActive(false);
        _buttonCancel.SetActive(false);
    }

    public void HideMessage()
    {
        gameObject.GetComponent<TweenAlpha>().PlayReverse();
        gameObject.GetComponent<TweenPosition>().PlayReverse();
    }
}
