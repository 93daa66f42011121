/*
 * Runs the picture puzzle. CheckPuzzle reports success only when every part says it is placed,
 * then plays a sound, triggers the Place animation and disables the picture component. Public
 * methods forward a wind sound and opening the room.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level027MiniGame : MonoBehaviour {

    public Level027PicturePart[] parts;
    public Level027Picture picture;
    public LevelController controller;

    public AudioClip successSound;
    public AudioClip windSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        audioManager = FindObjectOfType<AudioManager>();
	}

    public void PlayWindSound() {
        audioManager.PlaySound(windSound);
    }

    public void OpenRoom() {
        controller.OpenRoom();
    }

    public void CheckPuzzle() {
        // Returns at the first unplaced part; with an empty parts array the loop finds nothing and
        // success follows at once.
        foreach (Level027PicturePart part in parts) {
            if (!part.IsPlaced()) {
                return;
            }
        }
        audioManager.PlaySound(successSound);
        gameObject.GetComponent<Animator>().SetTrigger("Place");
        picture.enabled = false;
    }

}
