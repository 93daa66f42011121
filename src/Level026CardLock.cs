/*
 * Accepts the card: with the required entity selected, a click plays the card view's Use
 * animation, empties the inventory cell and plays a sound. OnCardUsed, called from the card view's
 * OnLockOpened, moves the hitman to local x 2.2 over one second and opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level026CardLock : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    private GameManager gameManager;

    public AudioClip useSound;
    private AudioManager audioManager;

    public Animator cardViewAnimator;
    public GameObject hitman;
    public LevelController controller;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnCardUsed() {
        LeanTween.moveLocalX(hitman, 2.2f, 1);
        controller.OpenRoom();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            cardViewAnimator.SetTrigger("Use");
            selectedCell.Clean();
            audioManager.PlaySound(useSound, 0.7f);
        }
    }

}
