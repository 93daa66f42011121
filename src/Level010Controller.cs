/*
 * Works a clickable lever that flips the gravity of a box and opens the room when a set of buttons
 * are all on. Start turns the lever on and applies that state, and each click toggles the state
 * and applies it again. CheckLevel opens the room at most once, and only when every button reports
 * on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level010Controller : MonoBehaviour, IPointerClickHandler
{
	public Sprite onDrawable;
	public Sprite offDrawable;
	public GameObject leverOn;
	public GameObject leverOff;
	public SpriteRenderer labelRenderer;
	public Rigidbody2D boxRigidbody;
	public Level010Box boxController;
	public Level010Button[] buttons;
	public LevelController controller;
	public Animator boxAnimator;
	/// <summary>
	/// True means normal gravity with the box's own controller disabled; false means inverted
	/// gravity with the box controller enabled.
	/// </summary>
	bool isOn;
	public AudioClip switchSound;
	AudioManager audioManager;

	void Start ()
	{
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		// The switch sound also plays here at Start, because UpdateState always plays it.
		isOn = true;
		UpdateState ();
	}

	public void CheckLevel ()
	{
		if (!controller.isRoomOpened ()) {
			// With an empty buttons array, the loop is skipped and the room opens on the first
			// call.
			foreach (Level010Button button in buttons) {
				if (!button.IsOn ()) {
					return;
				}
			}
			controller.OpenRoom ();
		}
	}

	void UpdateState ()
	{
		audioManager.PlaySound (switchSound);
		if (isOn) {
			labelRenderer.sprite = onDrawable;
			leverOff.SetActive (false);
			leverOn.SetActive (true);
			boxRigidbody.gravityScale = 1;
			boxController.enabled = false;
			boxAnimator.SetBool ("Gravity", true);
		} else {
			labelRenderer.sprite = offDrawable;
			leverOff.SetActive (true);
			leverOn.SetActive (false);
			// A negative gravity scale pulls the box upward. Clearing isKinematic lets the physics
			// engine move it.
			boxRigidbody.gravityScale = -1;
			boxRigidbody.isKinematic = false;
			boxController.enabled = true;
			boxAnimator.SetBool ("Gravity", false);
		}
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		isOn = !isOn;
		UpdateState ();
	}
}
