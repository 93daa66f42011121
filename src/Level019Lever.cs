/*
 * Flips a lever between an off and an on sprite on each click and plays a sound. Other scripts
 * read the state through IsOn, and the level controller is asked to check the puzzle only when a
 * lever goes back to off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level019Lever : MonoBehaviour, IPointerClickHandler {

    public Sprite offDrawable;
    public Sprite onDrawable;
    /// <summary>
    /// Starts false in Start, so every lever begins off whatever the scene holds.
    /// </summary>
    private bool on;
    public Level019Controller controller;

    public AudioClip leverSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        on = false;
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public bool IsOn() {
        return on;
    }

    public void OnPointerClick(PointerEventData eventData) {
        audioManager.PlaySound(leverSound);
        on = !on;
        if (on) {
            gameObject.GetComponent<SpriteRenderer>().sprite = onDrawable;
        } else {
            gameObject.GetComponent<SpriteRenderer>().sprite = offDrawable;
            controller.CheckCombination();
        }
    }

}
