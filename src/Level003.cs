/*
 * Relays lock and unlock calls to the level controller, plays the door sound, and tracks the
 * opening of two doors.
 */
using UnityEngine;

public class Level003 : MonoBehaviour {
	
	public Transform leftDoor;
	public Transform rightDoor;
	public LevelController controller;

	private AudioManager audioManager;
	public AudioClip doorAudio;

	private void Start() {
		this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}

	public void Lock() {
		this.controller.Lock();
	}

	public void Unlock() {
		this.controller.Unlock();
	}

	/// <summary>
	/// Each door method hides its own door and then checks both, so whichever door goes second
	/// marks the room opened and completes the level; repeating the same door alone never does.
	/// </summary>
	public void UpdateLeftDoor() {
		leftDoor.gameObject.SetActive(false);
		if(!leftDoor.gameObject.activeSelf && !rightDoor.gameObject.activeSelf) {
			this.controller.SetRoomOpened();
		}
	}

	public void UpdateRightDoor() {
		rightDoor.gameObject.SetActive(false);
		if(!leftDoor.gameObject.activeSelf && !rightDoor.gameObject.activeSelf) {
			this.controller.SetRoomOpened();
		}
	}

	public void PlayDoorSound() {
		this.audioManager.PlaySound(this.doorAudio);
	}
}
