/*
 * On-screen password keypad shared by levels: a caller sets the expected password and the success
 * and failure callbacks, then Show plays the open animation and EnterChar collects taps. Once the
 * typed input reaches the password's length it is compared, the matching callback runs, a result
 * message is shown and the input restarts. Hide wipes the input and both callbacks, so they must
 * be set again before every Show.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class KeyboardController : MonoBehaviour {

	public Text passwordText;
		
	private string validPassword;
	/// <summary>
	/// Characters typed since the last comparison, clear or Hide.
	/// </summary>
	private string currentPassword;

	private Action onValidPasswordEntered;
	private Action onInvalidPasswordEntered;

	private AudioManager audioManager;
	public AudioClip showSound;
	public AudioClip tapSound;
	public AudioClip errorSound;
	public AudioClip successSound;

	private void Start() {
		this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void SetValidPassword(string validPassword) {
		this.validPassword = validPassword;
	}

	public void SetOnValidPasswordEntered(Action onValidPasswordEntered) {
		this.onValidPasswordEntered = onValidPasswordEntered;
	}

	public void SetOnInvalidPasswordEntered(Action onInvalidPasswordEntered) {
		this.onInvalidPasswordEntered = onInvalidPasswordEntered;
	}

	public void Show() {
		this.passwordText.text = string.Empty;
		this.gameObject.GetComponent<Animator>().SetTrigger("Show");
		this.audioManager.PlaySound(this.showSound);
	}

	public void Hide() {
		this.currentPassword = string.Empty;
		this.passwordText.text = string.Empty;
		this.onValidPasswordEntered = null;
		this.onInvalidPasswordEntered = null;
		this.gameObject.GetComponent<Animator>().SetTrigger("Hide");
	}

	public void EnterChar(string character) {
		this.audioManager.PlaySound(this.tapSound);

		if(character.Equals("c")) { // "clean"
			this.currentPassword = string.Empty;
			this.passwordText.text = string.Empty;
			return;
		}

		if(character.Equals("x")) { // close
			this.Hide();
			return;
		}

		// Input is compared only once it is at least as long as the password: with "1234", taps 1,
		// 2, 3, 5 show ERROR at the fourth tap and restart the input, while shorter input keeps
		// building.
		this.currentPassword += character;
		this.passwordText.text = this.currentPassword;
		if(this.currentPassword.Length >= this.validPassword.Length) {
			if(this.currentPassword.Equals(this.validPassword)) {
				if(this.onValidPasswordEntered != null) {
					// The callback runs before the result text is set, so even if it hides the
					// keyboard the text still ends up as SUCCESS.
					this.onValidPasswordEntered();
				}
				this.passwordText.text = "SUCCESS";
				this.audioManager.PlaySound(this.successSound);
			} else {
				if(this.onInvalidPasswordEntered != null) {
					this.onInvalidPasswordEntered();
				}
				passwordText.text = "ERROR";
				this.audioManager.PlaySound(this.errorSound);
			}
			this.currentPassword = string.Empty;
		}
	}
}
