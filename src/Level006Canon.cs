/*
 * Cannon puzzle driven by a small state machine. The cannon first slides horizontally by drag.
 * Releasing it within 0.15 of the left bound locks it in place, cross-fades to the centred sprite
 * and sets the state to ROTATED. Once locked, a click with the cannonball selected consumes it and
 * moves to READY, and a click in READY with matches consumes them and starts the Fire animation.
 * Fire swaps both door sprites and starts the explosion animation, and OpenRoom forwards to the
 * level controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level006Canon : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public float leftBounce;
	public float rightBounce;

	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;

	/// <summary>
	/// Set once the cannon reaches the left end; from then on drags are ignored and clicks start to
	/// count.
	/// </summary>
	private bool locked;
	private State state;

	private GameManager gameManager;
	private AudioManager audioManager;
	public AudioClip dragCanonSound;
	public AudioClip explosionSound;
	public AudioClip matchesSound;

	public GameObject canonRight;
	public GameObject canonCenter;
	public GameObject doorLeft;
	public GameObject doorRight;
	public Sprite doorLeftDrawable;
	public Sprite doorRightDrawable;

	public Entity canonBall;
	public Entity matches;

	public LevelController controller;
	public GameObject explosion;

	public HelpBehaviour help;

	private void Start () {
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		targetPosition = new Vector3();
		locked = false;
		state = State.UNDEFINED;	

		audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
	}
	
	public void OnBeginDrag(PointerEventData eventData) {
		if(!locked) {
			touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
			initialPosition = this.transform.position;
			audioManager.PlaySound(dragCanonSound);
		}
	}

	public void OnDrag(PointerEventData eventData) {
		if(!locked) {
			targetPosition.Set (
				initialPosition.x + Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x,
				initialPosition.y,
				initialPosition.z
			);

			// Out-of-range positions are skipped rather than clamped, so the cannon can stop short
			// of the bound if the pointer jumps past it.
			if(targetPosition.x > leftBounce && targetPosition.x < rightBounce) {
				this.transform.position = targetPosition;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		if(!locked) {
			// Drag positions stay above leftBounce, so this checks for a gap of at most 0.15: with
			// leftBounce -2, releasing at -1.9 locks the cannon, and releasing at -1.8 does not.
			if(this.transform.position.x - this.leftBounce <= 0.15f) {
				this.locked = true;
				this.state = State.ROTATED;
				this.help.SetValue("CanonPlaced", true);
				LeanTween.alpha(canonRight, 0f, 0.5f);
				LeanTween.alpha(canonCenter, 1f, 0.5f);
			}
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if(locked) {
			if(state.Equals(State.PLACED)) {
				state = State.ROTATED;
			} else if(state.Equals(State.ROTATED) && 
									gameManager.GetInventoryController().FindSelectedCell() != null &&
									gameManager.GetInventoryController().FindSelectedCell().GetEntity().Equals(canonBall)) {
				this.help.SetValue("BallPlaced", true);
				// Each step queries the selected cell again rather than keeping a reference, and
				// cleaning it consumes the ball.
				gameManager.GetInventoryController().FindSelectedCell().Clean();
				state = State.READY;
			} else if(state.Equals(State.READY) && 
									gameManager.GetInventoryController().FindSelectedCell() != null &&
									gameManager.GetInventoryController().FindSelectedCell().GetEntity().Equals(matches)) {
				this.help.SetValue("MatchesUsed", true);
				gameManager.GetInventoryController().FindSelectedCell().Clean();
				this.GetComponent<Animator>().SetTrigger("Fire");
				audioManager.PlaySound(matchesSound);
			}
		}
	}

	public void Fire() {
		audioManager.PlaySound(explosionSound);
		doorLeft.GetComponent<SpriteRenderer>().sprite = doorLeftDrawable;
		doorRight.GetComponent<SpriteRenderer>().sprite = doorRightDrawable;
		explosion.SetActive(true);
		explosion.GetComponent<Animator>().SetTrigger("Blowup");
	}

	public void OpenRoom() {
		controller.OpenRoom();
	}

	public enum State {
		UNDEFINED, PLACED, ROTATED, READY
	}
}
