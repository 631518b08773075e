/*
 * Controls the start-game overlay. It is shown only after the tutorial has been completed, and it
 * dismisses itself and resumes play through LevelManager when the game starts.
 */
using UnityEngine;

public class PanelStartGame : MonoBehaviour
{
    private LevelManager _levelManager;
    private UISprite _panelBackground;

    // Use this for initialization
    void Start()
    {
        _levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        _panelBackground = GameObject.Find("HUDPanelsBackground").GetComponent<UISprite>();
        // On first play the overlay and its background are hidden so that PanelTutorial can run
        // instead; otherwise both are shown.
        if (!PlayerData.Instance.TutorialCompleted)
        {
            _panelBackground.alpha = 0.0f;
            gameObject.SetActive(false);
        }
        else
        {
            _panelBackground.alpha = 1.0f;
            gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnStartGame()
    {
        _panelBackground.alpha = 0.0f;
        gameObject.GetComponent<TweenTransform>().Play(false);
        UIAnchor[] anchors;
        anchors = gameObject.GetComponentsInChildren<UIAnchor>();
        for (int i = 0; i < anchors.Length; i++)
        {
            // The child UIAnchors are disabled so that they no longer reposition the children
            // while and after the tween plays in reverse.
            anchors[i].enabled = false;
        }
        // Resuming comes last, after the overlay has started to leave.
        _levelManager.OnGameResumed();
    }

}
