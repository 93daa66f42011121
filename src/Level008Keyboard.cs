/*
 * Clicking this object opens the level's password keypad through its keyboard controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level008Keyboard : MonoBehaviour, IPointerClickHandler {

	public LevelKeyboardController controller;

	public void OnPointerClick(PointerEventData eventData) {
		this.controller.ShowKeyboard();
	}
}
