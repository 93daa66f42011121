/*
 * Heats a door when it is clicked with the required item selected. The item is removed, and the
 * hot door is activated with its collider off, then faded in starting at 1 s over 2 s. At the end
 * this door is deactivated and the hot door's collider is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018NormalDoor : MonoBehaviour, IPointerClickHandler
{
	public Entity autogen;
	public GameObject hotDoor;
	public Animator autogenAnimator;
	GameManager gameManager;
	System.Action onHeatUpComplete;
	public AudioClip heatingSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		onHeatUpComplete = new System.Action (OnHeatUpComplete);
	}

	void OnHeatUpComplete ()
	{
		this.gameObject.SetActive (false);
		hotDoor.GetComponent<Collider2D> ().enabled = true;
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (autogen)) {
			autogenAnimator.SetTrigger ("HeatUp");
			cell.Clean ();
			hotDoor.SetActive (true);
			// The collider stays off until OnHeatUpComplete, so the hot door cannot be clicked
			// while it is fading in.
			hotDoor.GetComponent<Collider2D> ().enabled = false;
			LeanTween.alpha (hotDoor, 1f, 2f).setDelay (1f).setOnComplete (onHeatUpComplete);
			audioManager.PlaySound (heatingSound, 0.7f);
		}
	}
}
