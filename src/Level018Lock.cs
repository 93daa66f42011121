/*
 * Tracks two placements on a lock, taken from the selected inventory item: the detonator first,
 * then the TNT. Each placement removes its item and plays its animation. Only TNT placed after the
 * detonator sets readyToExplode, which Level018Detonator reads through isReadyToExplode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level018Lock : MonoBehaviour, IPointerClickHandler
{
	public Entity detonator;
	public Entity tnt;
	public Animator detonatorAnimator;
	public Animator tntAnimator;
	GameManager gameManager;
	bool detonatorPlaced;
	bool readyToExplode;
	public AudioClip windSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		detonatorPlaced = false;
		readyToExplode = false;
	}

	public bool isReadyToExplode ()
	{
		return readyToExplode;
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (detonator)) {
			detonatorAnimator.SetTrigger ("Place");
			cell.Clean ();
			detonatorPlaced = true;
			audioManager.PlaySound (windSound);
		} else if (cell != null && cell.GetEntity ().Equals (tnt) && detonatorPlaced) {
			tntAnimator.SetTrigger ("Place");
			cell.Clean ();
			readyToExplode = true;
			audioManager.PlaySound (windSound);
		}
	}
}
