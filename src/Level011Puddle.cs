/*
 * Cleans a puddle when it is clicked with the required inventory item selected, but only after the
 * mask has been worn. The item is removed from its cell. OpenDoors only forwards to the level
 * controller to open the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level011Puddle : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public LevelController levelController;
	public Animator puddleAnimator;
	/// <summary>
	/// Level011Mask sets this on its click. Start resets it to false.
	/// </summary>
	public bool maskWeared;
	GameManager gameManager;
	public AudioClip clearSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		maskWeared = false;
	}

	public void OpenDoors ()
	{
		levelController.OpenRoom ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		// The cell is null when nothing is selected, so the null check has to come before
		// GetEntity.
		if (maskWeared && cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			audioManager.PlaySound (clearSound);
			puddleAnimator.SetTrigger ("Clean");
			cell.Clean ();
		}
	}
}
