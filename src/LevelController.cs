using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Per-level state: whether the room counts as opened, the door animation, and the raycast mask for
/// pointer input. Only SetRoomOpened sets the flag and reports completion to the GameManager, while
/// OpenRoom only plays the door animation.
/// </summary>
public class LevelController : MonoBehaviour {

	public int id;
	public GameObject nextLevel;
	public Animator roomAnimator;

	private bool roomOpened;
	private Physics2DRaycaster raycaster;
	private GameManager gameManager;

	private void Start() {
		roomOpened = false;
		this.raycaster = Camera.main.GetComponent<Physics2DRaycaster>();
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public int GetID() {
		return this.id;
	}

	public void SetRoomOpened() {
		this.roomOpened = true;
		this.gameManager.CompleteLevel();
	}

	public bool isRoomOpened() {
		return roomOpened;
	}

	public void OpenRoom() {
		this.roomAnimator.SetTrigger("OpenDoors");
	}

	public void Lock() {
		// Lock's mask is Unlock's with bit 8 cleared, so objects on that layer stop receiving
		// pointer events from this raycaster until Unlock runs.
		this.raycaster.eventMask = 0b00100001;
	}

	public void Unlock() {
		this.raycaster.eventMask = 0b100100001;
	}
}
