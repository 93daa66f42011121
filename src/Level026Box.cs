/*
 * One click swaps the closed box for the opened one, shows the pills and plays a sound. The box
 * then deactivates itself, so the click can only happen once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level026Box : MonoBehaviour, IPointerClickHandler {

    public GameObject boxOpened;
    public GameObject pills;

    public AudioClip openSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start() {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        boxOpened.SetActive(true);
        pills.SetActive(true);
        audioManager.PlaySound(openSound);
        gameObject.SetActive(false);
    }

}
