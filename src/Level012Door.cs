/*
 * Unlocks a door when it is clicked with the required inventory item selected. The key animation
 * runs, the item is removed from its cell and the unlock sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level012Door : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	GameManager gameManager;
	public Animator keyAnimator;
	public AudioClip unlockSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		// A click with nothing selected, or with a different item selected, does nothing.
		if (cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			keyAnimator.SetTrigger ("Unlock");
			cell.Clean ();
			audioManager.PlaySound (unlockSound, 0.5f);
		}
	}
}
