/*
 * Accepts one inventory item: with the required entity selected, a click plays the axe hit
 * animation, empties the inventory cell and queues the hit and power sounds. Any other click does
 * nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level023Ceil : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public Animator axeViewAnimator;
    private GameManager gameManager;

    public AudioClip hitSound;
    public AudioClip powerSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            axeViewAnimator.SetTrigger("Hit");
            selectedCell.Clean();
            // The two clips get different second arguments to PlaySound, 0.9 and 1.8.
            audioManager.PlaySound(hitSound, 0.9f);
            audioManager.PlaySound(powerSound, 1.8f);
        }
    }
}
