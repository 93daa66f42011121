/*
 * Lets the player drag a jug vertically only. If it is released far enough from its rest position,
 * it drops and breaks and reveals a key. Start records the rest position, and each drag moves the
 * jug within the downBounce and topBounce limits. When the drag ends, the jug either tweens back
 * to rest, or tweens to the floor and is swapped for the broken jug and the key. Update shrinks
 * the shadow as the jug moves away from rest.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level012Jugful : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public float downBounce;
	public float topBounce;
	/// <summary>
	/// OnBeginDrag captures this and touchPosition, so each drag is measured from where it started.
	/// </summary>
	Vector3 initialPosition;
	Vector3 touchPosition;
	Vector3 targetPosition;
	Vector3 defaultPosition;
	public LevelController controller;
	System.Action onDropComplete;
	public AudioClip breakSound;
	AudioManager audioManager;
	public GameObject brokenJugful;
	public GameObject key;
	public Transform shadowTransform;

	void Start ()
	{
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		targetPosition = new Vector3 ();
		defaultPosition = transform.position;
		onDropComplete = new System.Action (OnDropComplete);
	}

	void Update ()
	{
		// The shadow scale drops by 1/8 per world unit of distance. At the 2.8 drop threshold it
		// is 0.65, and it reaches 0 at 8 units.
		float scale = 1f - Vector3.Distance (defaultPosition, transform.position) / 8f;
		shadowTransform.localScale = new Vector3 (scale, scale, 1f);
	}

	void OnDropComplete ()
	{
		shadowTransform.gameObject.SetActive (false);
		brokenJugful.SetActive (true);
		key.SetActive (true);
		// Deactivating the jug also stops Update. That is why the shadow is hidden first.
		this.gameObject.SetActive (false);
		audioManager.PlaySound (breakSound);
	}

    public void OnBeginDrag (PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint (eventData.position);
		initialPosition = transform.position;
	}

    public void OnDrag (PointerEventData eventData)
    {
        // Only the pointer's vertical travel is applied, so x and z stay at the jug's position
        // from the start of the drag.
        targetPosition.Set (initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint (eventData.position).y - touchPosition.y), initialPosition.z);

		// Positions outside the open range are ignored rather than clamped, so the jug stays at
		// the last accepted position.
		if (targetPosition.y > downBounce && targetPosition.y < topBounce) {
			transform.position = targetPosition;
		}
	}

    public void OnEndDrag (PointerEventData eventData)
    {
        if (Vector3.Distance (defaultPosition, transform.position) > 2.8f) {
			// The collider is disabled so the jug cannot be grabbed again while it falls.
			GetComponent<Collider2D> ().enabled = false;
			LeanTween.move (this.gameObject, new Vector3 (defaultPosition.x, -0.3f, -2f), 0.5f).setOnComplete (onDropComplete);
		} else {
			LeanTween.move (this.gameObject, defaultPosition, 0.5f);
		}
	}
}
