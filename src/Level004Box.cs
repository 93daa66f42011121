/*
 * Box puzzle with a pull handle and a row of numbers. The first release of a press opens the box
 * and shows the handle; after that, holding the pointer down pulls the handle down and releasing
 * lets it rise again. On each frame the handle moves, its height lights exactly one number, and
 * reaching number 0 opens the room and stops all further updates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level004Box : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	private bool opened;
	private bool movingDown;
	private bool indexChanged;
	private bool active;

	private float speed;

	private GameManager gameManager;
	public Sprite openedBoxDrawable;
	public GameObject handler;
	public LevelController controller;

	private float maxY;
	private float minY;

	private float step;
	public Level004Number[] numbers;

	public AudioClip openDoorSound;
	public AudioClip tapSound;
	private AudioManager audioManager;
	public HelpBehaviour help;

	private void Start() {
		this.speed = 0.2f;
		this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
		opened = false;
		maxY = this.handler.transform.position.y;
		// The handle travels 0.47 units, split into 9 steps of about 0.052; at speed 0.2 a full
		// pull takes about 2.35 seconds.
		minY = this.handler.transform.position.y - 0.47f;
		step = 0.47f / 9.0f;
		this.active = true;
	}

	private void Update() {
		if(this.active) {
			this.indexChanged = false;
			if(movingDown) {
				if(this.handler.transform.position.y > this.minY) {
					this.handler.transform.position = new Vector3(
							this.handler.transform.position.x, 
							this.handler.transform.position.y - this.speed * Time.deltaTime, 
							this.handler.transform.position.z);
						this.indexChanged = true;
				}
			} else {
				if(this.handler.transform.position.y < this.maxY) {
					this.handler.transform.position = new Vector3(
							this.handler.transform.position.x, 
							this.handler.transform.position.y + this.speed * Time.deltaTime, 
							this.handler.transform.position.z);
						this.indexChanged = true;
				}
			}

			if(this.indexChanged) {
				// Height maps to index 9 at the top and 0 at the bottom: 0.1 down gives 0.1 /
				// 0.052 ≈ 1.9, rounded to 2, so index 7. Small overshoots past either end still
				// round to 9 or 0.
				int activeIndex = 9 - Mathf.RoundToInt((this.maxY - this.handler.transform.position.y) / this.step);

				for(int index = 0; index < this.numbers.Length; index++) {
					if(index == activeIndex) {
						// Only a newly lit number plays the tap, so holding on one number stays
						// silent.
						if(!this.numbers[index].IsActive()) {
							this.audioManager.PlaySound(this.tapSound);
							this.numbers[index].SetActive(true);
						}
					} else {
						this.numbers[index].SetActive(false);
					}
				}

				if(activeIndex == 0) {
					this.active = false;
					this.controller.OpenRoom();
					this.help.SetValue("DoorOpened", true);
				}
			}
		}
	}

	/// <summary>
	/// Presses before the box is opened do nothing; the box opens on release.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData) {
		if(this.opened) {
			this.movingDown = true;
		}		
	}

	public void OnPointerUp(PointerEventData eventData) {
		if(!this.opened) {
			this.opened = true;
			this.GetComponent<SpriteRenderer>().sprite = this.openedBoxDrawable;
			this.audioManager.PlaySound(this.openDoorSound);
			this.handler.SetActive(true);
			this.help.SetValue("BoxOpened", true);
		}

		this.movingDown = false;		
	}

}
