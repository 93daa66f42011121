/*
 * Rotates an arrow 30 degrees clockwise on each click. When the rotation tween ends, it asks
 * Level017Controller to check the puzzle. IsValid compares the arrow's own angle counter with
 * validRotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level017Arrow : MonoBehaviour, IPointerClickHandler
{
	float zRotation;
	Collider2D collider;
	System.Action onRotationComplete;
    public float validRotation;
    public Level017Controller controller;
	public AudioClip tapSound;
	AudioManager audioManager;

	void Start ()
	{
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
		// Counts in degrees from the start angle; validRotation must match the values this counter
		// reaches.
		zRotation = gameObject.transform.localEulerAngles.z;
		collider = gameObject.GetComponent<Collider2D> ();
		onRotationComplete = new System.Action (OnRotationComplete);
	}

    public bool IsValid()
    {
        return (zRotation == validRotation);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The collider stays off during the 0.3 s tween, so clicks cannot stack up and the counter
        // stays in step with the arrow that is shown.
        collider.enabled = false;
        zRotation -= 30f;

        // The counter wraps here: from -330 the next click gives -360, which resets to 0. After
        // that it cycles 0, -30, ..., -330.
        if (zRotation <= -360f) {
            zRotation = 0f;
        }

        LeanTween.rotateZ (this.gameObject, zRotation, 0.3f).setOnComplete (onRotationComplete);
		audioManager.PlaySound (tapSound);
	}

	void OnRotationComplete ()
	{
		collider.enabled = true;
		controller.CheckCombination ();
    }
}
