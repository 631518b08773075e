/*
 * Starts or stops this object's game-music AudioSources according to the saved music setting. It
 * repeats that check on every TOGGLE_MUSIC broadcast and stops listening when destroyed.
 */
using UnityEngine;

public class UIMusicController : MonoBehaviour
{
    AudioSource[] UISounds;
    void Awake()
    {
        // Set in Awake so that Start, here and in other components, sees the saved settings.
        SoundManager.Instance.IsMusicActive = PlayerData.Instance.IsMusicOn;
        SoundManager.Instance.IsSoundActive = PlayerData.Instance.IsSoundOn;
    }
    // Use this for initialization
    void Start()
    {
        UISounds = gameObject.GetComponents<AudioSource>();

        for (int i = 0; i < UISounds.Length; i++)
        {
            // Only sources whose clip is named "game_music" are touched; every other AudioSource
            // on the object keeps its own playback state.
            if (UISounds[i].clip.name.Equals("game_music"))
            {
                if (SoundManager.Instance.IsMusicActive)
                {
                    UISounds[i].Play();
                }
                else
                {
                    UISounds[i].Stop();
                }
            }
        }

        Messenger.AddListener(GameEvent.TOGGLE_MUSIC, OnToggleMusic);
    }



    // Update is called once per frame
    void Update()
    {

    }

    private void OnDestroy()
    {
        // Removing the listener keeps later broadcasts from reaching this destroyed component.
        Messenger.RemoveListener(GameEvent.TOGGLE_MUSIC, OnToggleMusic);
    }

    void OnToggleMusic()
    {
        for (int i = 0; i < UISounds.Length; i++)
        {
            if (UISounds[i].clip.name.Equals("game_music"))
            {
                if (SoundManager.Instance.IsMusicActive)
                {
                    UISounds[i].Play();
                }
                else
                {
                    UISounds[i].Stop();
                }
            }
        }

    }
}
