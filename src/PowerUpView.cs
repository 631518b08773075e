using UnityEngine;
using Ball;

/// <summary>
/// The power-up in the level. It spins until paused; the ball collects it once, which hides it and
/// hands it to the level manager.
/// </summary>
public class PowerUpView : MonoBehaviour {
	private const float SPIN_SPEED = 90f;

	public PowerUpType Type;
	/// <summary>
	/// The first round, counted from 1, in which this power-up can appear.
	/// </summary>
	public int MinimumRound = 1;
	public bool Collected;

	private bool _paused;

	void Update () {
		if (!_paused) {
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(SPIN_SPEED * Time.deltaTime, Vector3.up);
		}
	}

	void OnTriggerEnter(Collider other) {
		if (Collected || other.GetComponent<BallController>() == null) {
			return;
		}
		Collected = true;
		gameObject.SetActive(false);
		GameObject.Find("LevelManager").GetComponent<LevelManager>().OnPowerUpCollected(this);
	}

	public void Pause() {
		_paused = true;
	}

	public void Resume() {
		_paused = false;
	}

	public void Deactivate() {
		gameObject.SetActive(false);
	}
}
