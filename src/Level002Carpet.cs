/*
 * Lets the player slide an object left and right by dragging. The drag start records the pointer
 * and object positions in world space, and each drag event moves the object by the pointer's
 * horizontal offset, keeping its height and depth.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level002Carpet : MonoBehaviour, IBeginDragHandler, IDragHandler {
	
	public float leftBounce;
	public float rightBounce;

	private Vector3 initialPosition;
	private Vector3 touchPosition;
	private Vector3 targetPosition;

	public AudioClip onDragSound;
	private AudioManager audioManager;
	public HelpBehaviour help;

	private void Start () {
		targetPosition = new Vector3();
		audioManager = GameObject.FindObjectOfType<AudioManager>();
	}
	
	public void OnBeginDrag(PointerEventData eventData) {
		touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
		initialPosition = this.transform.position;

		if(audioManager != null) {
			audioManager.PlaySound(onDragSound);
		}
	}

	public void OnDrag(PointerEventData eventData) {
		targetPosition.Set (
			initialPosition.x + Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x,
			initialPosition.y,
			initialPosition.z
		);

		// Positions outside the open range are ignored rather than clamped, so the object stays
		// where it last was. Getting within 0.2 of the right bound (above 2.8 when rightBounce is
		// 3) flags MovedToRightBounce.
		if(targetPosition.x > leftBounce && targetPosition.x < rightBounce) {
			this.transform.position = targetPosition;

			if(targetPosition.x > rightBounce - 0.2f) {
				this.help.SetValue("MovedToRightBounce", true);
			}
		}
	}
}
