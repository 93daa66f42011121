/*
 * Central sound player exposed as a static instance. Every play request is dropped while sound is
 * off. Immediate clips play at the world origin. Delayed clips are queued as Sound entries that
 * Update polls each frame until their start time has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private List<Sound> sounds;
    private float volume;
    /// <summary>
    /// soundOn starts as false, so nothing plays until SetSoundEnabled(true) is called.
    /// </summary>
    private bool soundOn;

    public AudioClip tapSound;
    public AudioClip achievementSound;

    public static AudioManager Instance { get; private set; }

    void Awake()
    {
        // Only the first AudioManager to wake becomes Instance; any later one stays in the scene
        // but is not reachable through Instance.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The delayed-sound queue exists only after Start has run, and both the delayed PlaySound
        // and Update rely on it.
        sounds = new List<Sound>();
    }

    public void SetSoundEnabled(bool enabled)
    {
        soundOn = enabled;
    }

    public bool GetSoundEnabled()
    {
        return soundOn;
    }

    /// <summary>
    /// Queues the clip instead of playing it. Example: a delay of 0.5 at realtime 10 sets playTime
    /// to 10.5, and the clip starts on the first frame after that.
    /// </summary>
    public void PlaySound(AudioClip audioClip, float delay)
    {
        if (soundOn)
        {
            sounds.Add(new Sound(audioClip, delay));
        }
    }

    public void PlaySound(AudioClip audioClip)
    {
        if (soundOn)
        {
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
        }
    }

    public void PlayTapSound()
    {
        if (soundOn)
        {
            Debug.Log("Play tap sound [" + Time.realtimeSinceStartup + "]");
            AudioSource.PlayClipAtPoint(tapSound, Vector3.zero);
        }
    }

    public void PlayAchievementSound()
    {
        if (soundOn)
        {
            AudioSource.PlayClipAtPoint(achievementSound, Vector3.zero);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            Sound sound = sounds[i];
            sound.Update();
            if (sound.IsComplete())
            {
                sounds.Remove(sound);
                break;
            }
        }
    }

    private class Sound
    {
        private bool complete;
        private float playTime;
        private AudioClip sound;

        public Sound(AudioClip sound, float delay)
        {
            this.sound = sound;
            complete = false;
            // Real time since startup is used, so Time.timeScale does not stretch or pause the
            // delay.
            playTime = Time.realtimeSinceStartup + delay;
        }

        public bool IsComplete()
        {
            return complete;
        }

        public void Update()
        {
            if (!complete && Time.realtimeSinceStartup > playTime)
            {
                AudioSource.PlayClipAtPoint(sound, Vector3.zero);
                complete = true;
            }
        }
    }
}
