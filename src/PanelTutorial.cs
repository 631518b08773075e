/*
 * Runs the first-play tutorial. If the tutorial is not completed, it resumes the level and waits
 * for the first ball throw from the catapult. That throw marks the tutorial completed in
 * PlayerData and deactivates the panel.
 */
using UnityEngine;
using Ball;

public class PanelTutorial : MonoBehaviour
{
    private BallCatapultController _catapult;
    private GameObject _catapultGO;
    private LevelManager _levelManager;

    // Use this for initialization
    void Start()
    {
        // Throws NullReferenceException if ButtonBallCatapult or its controller is missing, since
        // the result is used straight away.
        _catapult = GameObject.Find("ButtonBallCatapult").GetComponentInChildren<BallCatapultController>();
        _catapultGO = _catapult.gameObject;
        _levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        if (!PlayerData.Instance.TutorialCompleted)
        {
            _levelManager.OnGameResumed();
            // Subscribed only on first play and removed again in OnBallThrown, so the handler
            // fires once.
            _catapult.ThrowBall += OnBallThrown;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnStartGame()
    {
        
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unsubscribing first keeps later throws from reaching this deactivated panel.
    /// </summary>
    private void OnBallThrown()
    {
        _catapult.ThrowBall -= OnBallThrown;
        PlayerData.Instance.TutorialCompleted = true;
        this.gameObject.SetActive(false);
    }
}
