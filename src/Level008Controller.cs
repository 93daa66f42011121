/*
 * Holds the level's night and deep-night flags, and opens the room when the keyboard reports the
 * right password, then hides the keyboard, which also drops its callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level008Controller : MonoBehaviour {

	private bool nightOn;
	private bool deepNight;
	public LevelKeyboardController controller;

	private void Start() {
		this.deepNight = false;
	}

	public void ToggleDeepNight() {
		bool toggle = true;
		this.deepNight ^= toggle;
	}

	public bool IsDeepNight() {
		return deepNight;
	}

	public void SetNightOn() {
		this.nightOn = true;
	}

	public bool IsNightOn() {
		return this.nightOn;
	}

	public void OnKeyboardValidPasswordEntered() {
		this.gameObject.GetComponent<LevelController>().OpenRoom();
		this.controller.HideKeyboard();
	}
}
