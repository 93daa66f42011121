/*
 * Builds a password from characters entered one at a time and opens the room when they match
 * validPassword. A wrong character resets the input, plays extra fire particles and an error
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level025Controller : MonoBehaviour {

    public string validPassword;
    public ParticleSystem extraFireParticle;
    private string currentPassword;

    public AudioClip errorSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void EnterPassword(string character) {
        // Input is ignored once the room is open.
        if (!gameObject.GetComponent<LevelController>().isRoomOpened()) {
            // Starts null; in C#, null + "A" gives "A", so the first character needs no prior
            // setup.
            currentPassword += character;
            if (currentPassword.Equals(validPassword)) {
                gameObject.GetComponent<LevelController>().OpenRoom();
            } else if (!validPassword.Substring(0, currentPassword.Length).Equals(currentPassword)) {
                currentPassword = string.Empty;
                extraFireParticle.Play();
                audioManager.PlaySound(errorSound);
            }
        }
    }

}
