/*
 * Accepts one inventory item: with the required entity selected, a click plays the TNT placing
 * animation, enables the assigned collider and empties the inventory cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level021Planks : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public Animator tntViewAnimator;
    public Collider2D collider;
    private GameManager gameManager;

    public AudioClip winddSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            tntViewAnimator.SetTrigger("Place");
            // The assigned collider is switched on only here, so whatever it belongs to takes
            // pointer input only after the item is placed.
            collider.enabled = true;
            selectedCell.Clean();
        }
    }
}
