/*
 * Lets the cover be dragged sideways between leftBounce and rightBounce. OnBeginDrag records the
 * pointer's world position and the cover's position, and plays dragSound. OnDrag moves the cover
 * by the pointer's x offset since then and keeps y and z.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SubmarineCover : MonoBehaviour, IBeginDragHandler, IDragHandler
{

	public float leftBounce;
	public float rightBounce;

	Vector3 initialPosition;
	Vector3 touchPosition;
	Vector3 targetPosition;

	AudioManager audioManager;
	public AudioClip dragSound;

	public HelpBehaviour help;

	void Start ()
	{
		targetPosition = new Vector3 ();
		audioManager = GameObject.Find ("GameManager").GetComponent<AudioManager> ();
	}

	#region IBeginDragHandler implementation

	public void OnBeginDrag (PointerEventData eventData)
	{
		touchPosition = Camera.main.ScreenToWorldPoint (eventData.position);
		initialPosition = this.transform.position;
		audioManager.PlaySound (dragSound);
	}

	#endregion

	#region IDragHandler implementation

	public void OnDrag (PointerEventData eventData)
	{
		targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x) , initialPosition.y, initialPosition.z);
		// Positions at or beyond either bound are skipped rather than clamped, so the cover stays
		// where it last was inside the range.
		if(targetPosition.x > leftBounce && targetPosition.x < rightBounce){
			this.transform.position = targetPosition;
			// Coming within 0.3 units of rightBounce sets the help flag "CoverRemoved"; nothing
			// here clears it.
			if(targetPosition.x > rightBounce - 0.3f){
				help.SetValue("CoverRemoved",true);
			}
		}
	}

	#endregion


}
