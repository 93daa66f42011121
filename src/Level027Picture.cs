using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Each click toggles the mini game between shown and hidden by firing the matching animator
/// trigger. Visible starts false, so the first click sends Show.
/// </summary>
public class Level027Picture : MonoBehaviour, IPointerClickHandler {

    public Animator miniGameAnimator;
    private GameManager gameManager;
    private bool visible;

    // Use this for initialization
    void Start () {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        visible = false;
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (visible) {
            miniGameAnimator.SetTrigger("Hide");
            visible = false;
        } else {
            miniGameAnimator.SetTrigger("Show");
            visible = true;
        }
    }

}
