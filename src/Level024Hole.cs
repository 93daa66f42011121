/*
 * Accepts one inventory item: with the required entity selected, a click plays the Pickup
 * animation, empties the inventory cell and plays a use sound plus a magic sound with an extra
 * argument of 1.3. Any other click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level024Hole : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public Animator animator;
    private GameManager gameManager;

    public AudioClip useSound;
    public AudioClip magicSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            animator.SetTrigger("Pickup");
            selectedCell.Clean();
            audioManager.PlaySound(useSound);
            audioManager.PlaySound(magicSound, 1.3f);
        }
    }
}
