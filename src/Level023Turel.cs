/*
 * A single click disables the turret's collider, starts its Fire animation and queues wind, fire
 * and hit sounds. RemoveDoors opens the room through the level controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level023Turel : MonoBehaviour, IPointerClickHandler {

    public LevelController controller;

    public AudioClip fireSound;
    public AudioClip windSound;
    public AudioClip hitSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void RemoveDoors() {
        controller.OpenRoom();
    }

    public void OnPointerClick(PointerEventData eventData) {
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.GetComponent<Animator>().SetTrigger("Fire");
        audioManager.PlaySound(windSound);
        // Fire and hit are given second arguments 0.6 and 1.2 to PlaySound, while wind is played
        // without one.
        audioManager.PlaySound(fireSound, 0.6f);
        audioManager.PlaySound(hitSound, 1.2f);
    }
}
