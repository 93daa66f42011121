/*
 * Lock that opens after being scrubbed with a specific inventory item. While that item is
 * selected, each drag event adds the pointer's screen-space movement to a running total, and at
 * 1000 the lock disables its collider, plays its open animation and sound, and flags LockOpened.
 * Drags with another item or no item selected neither count nor play a sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level005Lock : MonoBehaviour, IBeginDragHandler, IDragHandler {

	public Entity targetEntity;
	public LevelController controller;
	public AudioClip openLockSound;
	public AudioClip washSound;

	private float cleanDistance;
	private GameManager gameManager;

	private bool done;

	private AudioManager audioManager;
	private float lastWashPlayTime;
	public HelpBehaviour help;

	private void Start() {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		done = false;
		cleanDistance = 0.0f;
	}

	public void OpenDoors() {
		this.controller.OpenRoom();
	}

	public void OnBeginDrag(PointerEventData eventData) {
		
	}

	public void OnDrag(PointerEventData eventData) {
		if(!done &&
				gameManager.GetInventoryController().FindSelectedCell() != null &&
				gameManager.GetInventoryController().FindSelectedCell().GetEntity().Equals(this.targetEntity)) {
			
			// The wash sound replays only after the previous play could have finished: for a 0.8 s
			// clip, at most once every 0.9 s of real time.
			if(Time.realtimeSinceStartup - this.lastWashPlayTime > this.washSound.length + 0.1f) {
				this.audioManager.PlaySound(this.washSound);
				this.lastWashPlayTime = Time.realtimeSinceStartup;
			}
			cleanDistance += eventData.delta.magnitude;

			if(cleanDistance >= 1000) {
				this.done = true;
				this.gameObject.GetComponent<Collider2D>().enabled = false;
				this.gameObject.GetComponent<Animator>().SetTrigger("Open");
				this.audioManager.PlaySound(this.openLockSound);
				this.help.SetValue("LockOpened", true);
			}
		}
	}
}
