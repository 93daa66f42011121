/*
 * Puts on a mask when it is clicked. The click plays the wear triggers on both animators, plays a
 * sound and marks the mask as worn on the puddle, which the puddle requires before it can be
 * cleaned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level011Mask : MonoBehaviour, IPointerClickHandler
{
	public Animator partsAnimator;
	public Animator maskAnimator;
	public Level011Puddle puddleController;
	GameManager gameManager;
	public AudioClip putOnSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        // Disabling the collider stops further pointer hits on the mask after the first click.
        GetComponent<Collider2D> ().enabled = false;
		this.enabled = false;
		partsAnimator.SetTrigger ("Wear");
		maskAnimator.SetTrigger ("Wear");
		puddleController.maskWeared = true;
		audioManager.PlaySound (putOnSound);
	}
}
