/*
 * Opens the level's room from a button press: it plays a click, turns on the light object, starts
 * the door animation and records DoorsOpened on the help component, unless the room already counts
 * as opened.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level001Button : MonoBehaviour {

	public GameObject light;
	public LevelController levelController;
	public AudioClip onClickSound;

	private AudioManager audioManager;
	public HelpBehaviour help;

	private void Start() {
		audioManager = GameObject.FindObjectOfType<AudioManager>();
	}

	public void OpenDoors() {
		if (!levelController.isRoomOpened()) {
			if(audioManager != null) {
				audioManager.PlaySound(onClickSound);
			}

			light.SetActive(true);
			levelController.OpenRoom();
			this.help.SetValue("DoorsOpened", true);
		}
	}
}
