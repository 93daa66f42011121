/*
 * Accepts one inventory item: a click with the required entity selected plays the insert
 * animation. It then fades the password screen in and this object out, both after a 1 second delay
 * over 0.5 seconds, and empties the inventory cell. Any other click does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level020Computer : MonoBehaviour, IPointerClickHandler {

    public Entity requiredEntity;
    public Animator diskViewAnimator;
    public GameObject screenPassword;
    private GameManager gameManager;

    public AudioClip useSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData) {
        Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
        if (selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
            diskViewAnimator.SetTrigger("Insert");
            // The screen has to be active before its alpha tween starts, or the fade-in would not
            // show.
            screenPassword.SetActive(true);
            LeanTween.alpha(screenPassword, 1f, 0.5f).setDelay(1);
            LeanTween.alpha(gameObject, 0f, 0.5f).setDelay(1);
            selectedCell.Clean();
            audioManager.PlaySound(useSound, 0.5f);
        }
    }
}
