/*
 * Feeds a parrot when it is clicked with the required inventory item selected. The Animator on
 * this same object gets the Eat trigger, the item is removed from its cell and the bird sound
 * plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level014Parrot : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	GameManager gameManager;
	public AudioClip birdSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		// A null cell means nothing is selected, and the click is ignored.
		if (cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			gameObject.GetComponent<Animator> ().SetTrigger ("Eat");
			cell.Clean ();
			audioManager.PlaySound (birdSound, 0.5f);
		}
	}
}
