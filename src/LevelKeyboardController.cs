/*
 * Connects a level to the shared keypad on the KeyboardWrapper object. ShowKeyboard sets this
 * level's password and success callback before showing the keypad, and this must happen on every
 * show because Hide clears the callbacks. On success the named method is invoked on the configured
 * component through SendMessage, and nothing happens if either of them is unset.
 */
using UnityEngine;
using System;

public class LevelKeyboardController : MonoBehaviour {

	public string validPassword;
	public string onValidPasswordEntered;
	public Component onValidPasswordEnteredComponent;

	private Action onValidPasswordEnteredAction;

	private KeyboardController controller;

	private void Start() {
		this.controller = GameObject.Find("KeyboardWrapper").GetComponent<KeyboardController>();
		this.onValidPasswordEnteredAction = this.OnValidPasswordEntered;
	}

	public void ShowKeyboard() {
		this.controller.SetOnValidPasswordEntered(this.onValidPasswordEnteredAction);
		this.controller.SetValidPassword(validPassword);
		this.controller.Show();
	}

	public void HideKeyboard() {
		this.controller.Hide();
	}

	private void OnValidPasswordEntered() {
		if(this.onValidPasswordEnteredComponent != null && this.onValidPasswordEntered != null) {
			this.onValidPasswordEnteredComponent.SendMessage(this.onValidPasswordEntered);
		}
	}
}
