/*
 * Knocks away a heated door when it is clicked with the required item selected. The item is
 * removed from its cell, and the door shifts on x to -0.44 and then to -0.4. It fades out between
 * 1 s and 2 s, after which it is deactivated and the carpet script is enabled. Level018NormalDoor
 * enables this door's collider after its heat-up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018HotDoor : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public Animator animator;
	GameManager gameManager;
	System.Action onDoorHideComplete;
	public Level002Carpet carpetScript;
	public AudioClip hitSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		onDoorHideComplete = new System.Action (OnDoorHideComplete);
	}

	void OnDoorHideComplete ()
	{
		this.gameObject.SetActive (false);
		carpetScript.enabled = true;
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			animator.SetTrigger ("Hit");
			cell.Clean ();
			// The two moves overlap: the first runs from 0.5 to 1.0 s and the second from 0.75 to
			// 1.25 s, so together they give a short jolt.
			LeanTween.moveLocalX (this.gameObject, -0.44f, 0.5f).setEase (LeanTweenType.easeInOutCirc).setDelay (0.5f);
			LeanTween.moveLocalX (this.gameObject, -0.4f, 0.5f).setEase (LeanTweenType.easeInOutCirc).setDelay (0.75f);
			// OnDoorHideComplete runs when this fade to 0 ends.
			LeanTween.alpha (this.gameObject, 0f, 1f).setDelay (1f).setOnComplete (onDoorHideComplete);
			audioManager.PlaySound (hitSound, 0.5f);
			audioManager.PlaySound (hitSound, 0.8f);
		}
	}
}
