/*
 * A gong that plays its Hit animation and sound when clicked with the required entity selected.
 * The inventory cell is not emptied, so the gong can be struck repeatedly. Its password character
 * is sent to the puzzle controller only through EnterPassword. LockLevel and UnlockLevel forward
 * to the level controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level025Gong : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public LevelController controller;
    public string passwordChar;
    /// <summary>
    /// Separate from controller: this one receives password characters, while controller handles
    /// Lock and Unlock.
    /// </summary>
    public Level025Controller levelController;
    private GameManager gameManager;

    public AudioClip gongSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void LockLevel() {
        controller.Lock();
    }

    public void UnlockLevel() {
        controller.Unlock();
    }

    public void EnterPassword() {
        levelController.EnterPassword(passwordChar);
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            gameObject.GetComponent<Animator>().SetTrigger("Hit");
            audioManager.PlaySound(gongSound);
        }
    }

}
