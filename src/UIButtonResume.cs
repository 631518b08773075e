using UnityEngine;

public class UIButtonResume : MonoBehaviour {
  private LevelManager _levelManager = null;
  /// <summary>
  /// Overwritten in Start with the time scale at that moment; 2 is used only if OnClick runs before
  /// Start.
  /// </summary>
  private float _timeScale = 2f;

  // Use this for initialization
  void Start() {
    _levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    // Records the scale when the button starts, presumably before the game pauses it, so resuming
    // brings that speed back.
    _timeScale = Time.timeScale;
  }

  // Update is called once per frame
  void Update() {

  }

  private void OnClick() {
    Time.timeScale = _timeScale;
    _levelManager.OnGameResumed();
  }
}
