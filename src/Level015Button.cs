/*
 * Opens the room when clicked, but only once both tape sprites are fully opaque, the state
 * Level015Tape's Show methods set. On success it swaps in the active sprite and disables this
 * component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level015Button : MonoBehaviour, IPointerClickHandler
{
	public LevelController levelController;
	public SpriteRenderer tapeLeft;
	public SpriteRenderer tapeRight;
	public Sprite activeButtonDrawable;
	GameManager gameManager;
	public AudioClip switchSound;
	AudioManager audioManager;

	void Start ()
	{
		gameManager = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

    public void OnPointerClick (PointerEventData eventData)
    {
        // Alpha must be exactly 1, so tape that is only partly faded in does not count.
        if (tapeLeft.color.a == 1) {
			if (tapeRight.color.a == 1) {
				this.enabled = false;
				GetComponent<SpriteRenderer> ().sprite = activeButtonDrawable;
				levelController.OpenRoom ();
			}
		}
	}
}
