/*
 * Slides the extras panel in and out by playing its TweenPosition forward or in reverse, and
 * records which way it last played in IsShown.
 */
using UnityEngine;

public class PanelExtras : MonoBehaviour
{
    /// <summary>
    /// Written by ShowExtras and HideExtras only.
    /// </summary>
    private bool IsShown;

    // Use this for initialization
    void Start()
    {
        // Snaps the panel to the tween's start pose, so the first ShowExtras plays the whole
        // slide.
        gameObject.GetComponent<TweenPosition>().ResetToBeginning();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowExtras()
    {
        gameObject.GetComponent<TweenPosition>().PlayForward();
        IsShown = true;
    }

    public void HideExtras()
    {
        gameObject.GetComponent<TweenPosition>().PlayReverse();
        IsShown = false;
    }
}
