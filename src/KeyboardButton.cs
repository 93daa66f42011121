/*
 * A clickable key that passes its configured character to its KeyboardController on every pointer
 * click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KeyboardButton : MonoBehaviour, IPointerClickHandler {
    public string character;
    public KeyboardController controller;

    public void OnPointerClick(PointerEventData eventData) {
        controller.EnterChar(character);
    }
}
