using UnityEngine;

namespace Basket
{
	/// <summary>
	/// Plays the net sound when anything enters this trigger, if sound is on.
	/// </summary>
	public class HoopCheckController : MonoBehaviour {

		// Play our sound effect.
		private AudioSource netSound;
		
		void Start () {
			// Get the audio source.
			netSound = gameObject.GetComponent<AudioSource>();
		}
		
		void Update () {
		
		}
		
		/// <summary>
		/// Fires for any collider, not only the ball.
		/// </summary>
		void OnTriggerEnter () {
			// Play the goal sound effect.
			if(SoundManager.Instance.IsSoundActive) {
				netSound.Play();
			}
		}
	}
}
