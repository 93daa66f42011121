/*
 * Places a wire when clicked with the required item selected. The item is removed from its cell
 * and placed is set, which Level015TapOnWire checks before it allows taping. The collider is then
 * disabled, so only one successful click is handled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level015Wire : MonoBehaviour, IPointerClickHandler
{
	public Entity requiredEntity;
	public Animator wireAnimator;
	GameManager gameManager;
	/// <summary>
	/// Level015TapOnWire reads this. It becomes true only after a successful click here.
	/// </summary>
	public bool placed;
	public AudioClip placeSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		placed = false;
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (requiredEntity)) {
			wireAnimator.SetTrigger ("Place");
			cell.Clean ();
			placed = true;
			audioManager.PlaySound (placeSound);
			GetComponent<Collider2D> ().enabled = false;
		}
	}
}
