using UnityEngine;

/// <summary>
/// Restarts the game through the level manager when clicked.
/// </summary>
public class UIButtonRestart : MonoBehaviour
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

    }

    void OnClick()
    {
        _levelManager.OnGameRestart();
    }


}
