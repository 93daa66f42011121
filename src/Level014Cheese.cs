/*
 * Cuts a cheese when it is clicked with the required inventory item selected. The crop animation
 * runs, the item is removed from its cell and the cut sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level014Cheese : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	GameManager gameManager;
	public Animator cheeseAnimator;
	public AudioClip cutSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		// Clicking with nothing selected, or with any other item selected, leaves the cheese
		// untouched.
		if (cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			cheeseAnimator.SetTrigger ("Crop");
			cell.Clean ();
			audioManager.PlaySound (cutSound, 0.5f);
		}
	}
}
