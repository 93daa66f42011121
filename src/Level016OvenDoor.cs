/*
 * Opens an oven door on click. The closed door fades out over one second while the open door fades
 * in and the oven region is activated. When the fade ends, the closed door object is deactivated.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016OvenDoor : MonoBehaviour, IPointerClickHandler
{
	public GameObject doorOpened;
	public GameObject ovenRegion;
	System.Action onDoorOpened;
	public AudioClip doorSound;
	AudioManager audioManager;

	void Start ()
	{
		onDoorOpened = new System.Action (OnDoorOpened);
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

	void OnDoorOpened ()
	{
		this.gameObject.SetActive (false);
	}

    public void OnPointerClick (PointerEventData eventData)
    {
		this.enabled = false;
		doorOpened.SetActive (true);
		ovenRegion.SetActive (true);
		// When this fade to 0 completes, OnDoorOpened deactivates this object.
		LeanTween.alpha (this.gameObject, 0f, 1f).setOnComplete (onDoorOpened);
		LeanTween.alpha (doorOpened, 1f, 1f);
		audioManager.PlaySound (doorSound);
	}
}
