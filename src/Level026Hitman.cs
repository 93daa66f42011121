/*
 * Accepts one inventory item: with the required entity selected, a click plays the Drink
 * animation, plays wind and drink sounds and empties the cell. ShowZ makes the z object and the
 * card visible, so the card appears only once ShowZ has been called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level026Hitman : MonoBehaviour, IPointerClickHandler {

    public GameObject z;
    public GameObject card;
    public Entity requiredEntity;
    private GameManager gameManager;

    public AudioClip drinkSound;
    public AudioClip windSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void ShowZ() {
        z.SetActive(true);
        card.SetActive(true);
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            gameObject.GetComponent<Animator>().SetTrigger("Drink");
            audioManager.PlaySound(windSound);
            selectedCell.Clean();
            // The drink sound gets an extra argument of 0.2, while the wind sound is played
            // without one.
            audioManager.PlaySound(drinkSound, 0.2f);
        }
    }
}
