/*
 * Lever mount that works in two stages. A click with the lever item selected starts the PlaceLever
 * animation and consumes the item, but only a call to PlaceLever marks the lever as placed. The
 * next click after that disables the collider, triggers Activate and plays the switch sound, so
 * the holder activates once. OpenDoors triggers OpenDoors on the room controller's animator.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level007LeverHolder : MonoBehaviour, IPointerClickHandler {

	public Entity requiredEntity;
	public GameObject lever;
	public RoomController roomController;
	private GameManager gameManager;
	private bool leverPlaced;
	private AudioManager audioManager;
	public AudioClip switchSound;

	private void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		leverPlaced = false;
	}

	public void PlaceLever() {
		this.leverPlaced = true;
	}

	public void OpenDoors() {
		this.roomController.GetComponent<Animator>().SetTrigger("OpenDoors");
	}

	public void OnPointerClick(PointerEventData eventData) {
		Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();
		if(selectedCell != null && selectedCell.GetEntity().Equals(requiredEntity)) {
			GetComponent<Animator>().SetTrigger("PlaceLever");
			selectedCell.Clean();
		}

		if(leverPlaced) {
			this.GetComponent<Collider2D>().enabled = false;
			GetComponent<Animator>().SetTrigger("Activate");
			this.audioManager.PlaySound(this.switchSound);
		}
	}
}
