/*
 * Lights an oven in steps driven by the selected inventory item. The two pieces of firewood can be
 * placed in either order; each placement removes the item and sets a flag. Matches are accepted
 * only when both flags are set. Lighting shows the fire, waits three seconds and fades out the
 * frozen and ice objects, and the completion of the ice fade opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016OvenRegion : MonoBehaviour, IPointerClickHandler
{
	GameManager gameManager;
	public Animator firewoodView01;
	public Animator firewoodView02;
	public Entity firewood01;
	public Entity firewood02;
	public Entity matches;
	public GameObject fire;
	public GameObject frozen;
	public GameObject ice;
	public LevelController controller;
	/// <summary>
	/// This flag and firewood02Placed must both be true before the matches branch can run.
	/// </summary>
	bool firewood01Placed;
	bool firewood02Placed;
	System.Action onAlphaComplete;
	public AudioClip matchesSound;
	public AudioClip fireSound;
	public AudioClip windSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		firewood01Placed = false;
		firewood02Placed = false;
		onAlphaComplete = new System.Action (OnAnimationComplete);
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

	/// <summary>
	/// Runs when the ice fade finishes.
	/// </summary>
	void OnAnimationComplete ()
	{
		controller.OpenRoom ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController ().FindSelectedCell ();
		if (cell != null && cell.GetEntity ().Equals (firewood01)) {
			audioManager.PlaySound (windSound);
			firewoodView01.SetTrigger ("Place");
			cell.Clean ();
			firewood01Placed = true;
		} else if (cell != null && cell.GetEntity ().Equals (firewood02)) {
			audioManager.PlaySound (windSound);
			firewoodView02.SetTrigger ("Place");
			cell.Clean ();
			firewood02Placed = true;
		} else if (cell != null && cell.GetEntity ().Equals (matches) && firewood01Placed && firewood02Placed) {
			audioManager.PlaySound (matchesSound);
			audioManager.PlaySound (fireSound, 0.3f);
			fire.SetActive (true);
			cell.Clean ();
			// Both fades wait 3 s and then last 1 s, so the room opens about 4 s after lighting.
			LeanTween.alpha (frozen, 0f, 1f).setDelay (3f);
			LeanTween.alpha (ice, 0f, 1f).setDelay (3f).setOnComplete (onAlphaComplete);
		}
	}
}
