/*
 * One click opens the table: it enables the paper and disk colliders so they can be clicked,
 * slides the table down and plays a sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level020Table : MonoBehaviour, IPointerClickHandler {

    public Collider2D paper;
    public Collider2D disk;

    public AudioClip openSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start() {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        paper.enabled = true;
        disk.enabled = true;
        // Turning off its own collider makes the opening happen once, since later clicks no longer
        // reach this object.
        gameObject.GetComponent<Collider2D>().enabled = false;
        LeanTween.moveLocalY(gameObject, -1.38f, 0.5f).setEase(LeanTweenType.easeInExpo);
        audioManager.PlaySound(openSound);
    }

}
