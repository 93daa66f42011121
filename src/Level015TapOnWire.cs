/*
 * Applies tape to a wire when clicked with the required item selected, but only after Level015Wire
 * reports the wire as placed. On success it locks the level controller, fires a trigger built from
 * position, plays a sound and disables this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level015TapOnWire : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public Animator tapeAnimator;
	public string position;
	GameManager gameManager;
	public Level015Wire wireController;
	AudioManager audioManager;
	public AudioClip fixSound;
	public LevelController controller;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (requiredEntity) && wireController.placed) {
			controller.Lock ();
			// The position string picks the trigger; for example, "Left" gives "PlaceLeft".
			tapeAnimator.SetTrigger ("Place" + position);
			audioManager.PlaySound (fixSound, 0.5f);
			this.enabled = false;
		}
	}
}
