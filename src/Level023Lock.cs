/*
 * Accepts one inventory item: with the required entity selected, a click plays the open animation,
 * disables the collider, empties the cell and plays a sound. After a 1 second delay the lock fades
 * out over 0.5 seconds, and OnOpened then opens the room and deactivates the lock.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level023Lock : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public Animator animator;
    private GameManager gameManager;
    public LevelController controller;

    public AudioClip openSound;
    private AudioManager audioManager;

    private System.Action onOpened;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();

        onOpened = OnOpened;
    }

    private void OnOpened() {
        controller.OpenRoom();
        // The room is opened before the object is deactivated, once the fade has finished.
        gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            animator.SetTrigger("Open");
            // Disabling the collider at once keeps repeated clicks during the fade from starting
            // the sequence again.
            gameObject.GetComponent<Collider2D>().enabled = false;
            LeanTween.alpha(gameObject, 0, 0.5f).setDelay(1).setOnComplete(onOpened);
            selectedCell.Clean();
            audioManager.PlaySound(openSound, 1f);
        }
    }
}
