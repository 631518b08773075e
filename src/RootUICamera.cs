/*
 * Keeps the UI camera's AudioSource volume in step with the music setting: half volume when music
 * is on and silent when it is off, updated on each TOGGLE_MUSIC broadcast.
 */
using UnityEngine;

public class RootUICamera : MonoBehaviour
{
    private AudioSource UISound;
    void Awake()
    {

        // Runs in Awake so that SoundManager holds the saved settings before any Start reads them.
        SoundManager.Instance.IsMusicActive = PlayerData.Instance.IsMusicOn;
        SoundManager.Instance.IsSoundActive = PlayerData.Instance.IsSoundOn;
    }
    // Use this for initialization
    void Start()
    {
        UISound = gameObject.GetComponent<AudioSource>();

        // For example, with music on the volume becomes 0.5, and with music off it becomes 0.
        UISound.volume = SoundManager.Instance.IsMusicActive ? 0.5f : 0;

        Messenger.AddListener(GameEvent.TOGGLE_MUSIC, OnToggleMusic);
    }



    // Update is called once per frame
    void Update()
    {

    }

    void OnToggleMusic()
    {
        UISound.volume = SoundManager.Instance.IsMusicActive ? 0.5f : 0;
    }
}
