using UnityEngine;

/// <summary>
/// The pause button. The Escape key also triggers it.
/// </summary>
public class UIButtonPause : MonoBehaviour
{
    private LevelManager _levelManager;
    // Use this for initialization
    void Start()
    {
        _levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			Debug.Log("PAUSE CLICKED");
            // Routes through OnClick, so the key and the button pause the same way.
            SendMessage("OnClick");
        }
    }

    void OnClick()
    {
        _levelManager.OnGamePaused();
    }
}
