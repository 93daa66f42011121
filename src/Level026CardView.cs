using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Public hooks for the card view: one plays a wind sound, the other tells the card lock the lock
/// has opened so it can move the hitman and open the room.
/// </summary>
public class Level026CardView : MonoBehaviour {

    public Level026CardLock cardLock;

    public AudioClip windSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPlayWindSound() {
        audioManager.PlaySound(windSound);
    }

    public void OnLockOpened() {
        cardLock.OnCardUsed();
    }

}
