/*
 * Shows a password keyboard when clicked. Once OnKeyboardValidPasswordEntered is called, it opens
 * the room and hides the keyboard. The keyboard controller has to be on this same GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level013Keyboard : MonoBehaviour, IPointerClickHandler
{
    private LevelKeyboardController controller;
    public LevelController levelController;

    private void Start ()
    {
        controller = gameObject.GetComponent<LevelKeyboardController>();
    }

    public void OnKeyboardValidPasswordEntered ()
    {
        levelController.OpenRoom();
        controller.HideKeyboard();
    }

    public void OnPointerClick (PointerEventData eventData)
    {
        controller.ShowKeyboard ();
    }
}
