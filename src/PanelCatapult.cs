using UnityEngine;

/// <summary>
/// The panel of the throw control. While it is hidden the catapult takes no presses.
/// </summary>
public class PanelCatapult : MonoBehaviour {

	public void OnGamePaused() {
		SetShown(false);
	}

	public void OnRoundComplete(ScoreUpdateData sd) {
		SetShown(false);
	}

	public void OnGameOver(ScoreUpdateData sd) {
		SetShown(false);
	}

	public void OnGameResumed() {
		SetShown(true);
	}

	public void OnGameRestart() {
		SetShown(true);
	}

	private void SetShown(bool shown) {
		GetComponent<UIPanel>().alpha = shown ? 1f : 0f;
	}
}
