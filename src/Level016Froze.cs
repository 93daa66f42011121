/*
 * Counts time from Start. Once unfreezeTime seconds have passed, it plays the breathing sound,
 * disables the collider and fades the sprite to 0.55 alpha over one second. Pointer down and up
 * set the touched flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level016Froze : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public float unfreezeTime;
	float timer;
	bool touched;
	public AudioClip breathingSound;
	AudioManager audioManager;

	void Start ()
	{
		timer = 0f;
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

	void Update ()
	{
		timer += Time.deltaTime;
		if (timer >= unfreezeTime) {
			// Disabling the component stops Update, so the sound and the fade start only once.
			this.enabled = false;
			audioManager.PlaySound (breathingSound);
			gameObject.GetComponent<Collider2D> ().enabled = false;
			LeanTween.alpha (gameObject, 0.55f, 1f);
		}
	}

    public void OnPointerDown (PointerEventData eventData)
    {
        touched = true;
	}

    public void OnPointerUp (PointerEventData eventData)
    {
        touched = false;
	}
}
