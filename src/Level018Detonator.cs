/*
 * Sets off an explosion once Level018Lock reports that the detonator and TNT are placed. A click
 * lowers the handle over one second, after which the house shakes. At 0.9 s the explosion
 * animation starts. From 1 s the wire, TNT and lock sprites cross-fade over 0.2 s to their after
 * states. When the wire fade ends, the before objects are deactivated and the room opens.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018Detonator : MonoBehaviour, IPointerClickHandler
{
	public Level018Lock doorLock;
	public GameObject handler;
	public GameObject wireBefore;
	public GameObject wireAfter;
	public GameObject tnt01;
	public GameObject tnt02;
	public GameObject lockBefore;
	public GameObject lockAfter;
	public GameObject explosion;
	public GameObject house;
	public LevelController controller;
	GameManager gameManager;
	System.Action onExplode;
	System.Action onBeforeExplode;
	public AudioClip explodeSound;
	public AudioClip activateSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		onExplode = new System.Action (OnExplode);
		onBeforeExplode = new System.Action (OnBeforeExplode);
	}

	void OnBeforeExplode ()
	{
		// The house jumps 0.2 units right and then springs back to 0 with an elastic ease, which
		// produces the shake.
		house.transform.localPosition = new Vector3 (0.2f, 0f, 0f);
		LeanTween.moveLocalX (house, 0f, 1f).setEase (LeanTweenType.easeOutElastic);
	}

	void OnExplode ()
	{
		wireBefore.SetActive (false);
		tnt01.SetActive (false);
		tnt02.SetActive (false);
		lockBefore.SetActive (false);
		controller.OpenRoom ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        if (doorLock.isReadyToExplode ()) {
			// The collider is disabled so the sequence starts only once.
			gameObject.GetComponent<Collider2D> ().enabled = false;
			LeanTween.moveLocalY (handler, 0.567f, 1f).setEase (LeanTweenType.easeInOutExpo).setOnComplete (onBeforeExplode);
			// The after objects are activated now but fade in only after the 1 s delay.
			wireAfter.SetActive (true);
			LeanTween.alpha (wireAfter, 1f, 0.2f).setDelay (1f).setOnComplete (onExplode);
			LeanTween.alpha (wireBefore, 0f, 0.2f).setDelay (1f);
			LeanTween.alpha (tnt01, 0f, 0.2f).setDelay (1f);
			LeanTween.alpha (tnt02, 0f, 0.2f).setDelay (1f);
			lockAfter.SetActive (true);
			LeanTween.alpha (lockAfter, 1f, 0.2f).setDelay (1f);
			LeanTween.alpha (lockBefore, 0f, 0.2f).setDelay (1f);
			// This zero-length alpha tween serves only as a 0.9 s timer for firing the Blowup
			// trigger.
			LeanTween.alpha (explosion, 0f, 0f).setDelay (0.9f).setOnComplete (() => {
				explosion.GetComponent<Animator> ().SetTrigger ("Blowup");
			});
			audioManager.PlaySound (explodeSound, 1f);
			audioManager.PlaySound (activateSound);
		}
	}
}
