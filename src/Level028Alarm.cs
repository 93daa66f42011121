/*
 * Plays alarmSound through the AudioManager on the GameObject named GameManager each time
 * OnPlaySound is called.
 */
using UnityEngine;

public class Level028Alarm : MonoBehaviour
{
    private AudioManager audioManager;
    public AudioClip alarmSound;

    private void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPlaySound()
    {
        audioManager.PlaySound(alarmSound);
    }
}
