/*
 * Box that the player slides sideways while physics is paused for it. Pressing makes its
 * Rigidbody2D kinematic so gravity and collisions don't move it, and releasing hands it back to
 * physics. Dragging follows the pointer horizontally at the height where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level010Box : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler {
  
  public float leftBounce;
  public float rightBounce;

  private Vector3 initialPosition;
  private Vector3 touchPosition;
  private Vector3 targetPosition;
  
  // Use this for initialization
  void Start () {
    this.targetPosition = new Vector3();
  }

  public void OnPointerDown(PointerEventData eventData) {
    gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
  }

  public void OnPointerUp(PointerEventData eventData) {
    gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
  }

  public void OnBeginDrag(PointerEventData eventData) {
    touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
    initialPosition = gameObject.transform.position;		
  }

  public void OnDrag(PointerEventData eventData) {
    targetPosition.Set (
      initialPosition.x + Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x,
      initialPosition.y,
      initialPosition.z
    );

    // Here the position is clamped rather than skipped, so with rightBounce 3 a pointer at 3.5
    // puts the box at 3.
    if (targetPosition.x < leftBounce) {
      targetPosition.x = leftBounce;
    } else if (targetPosition.x > rightBounce) {
      targetPosition.x = rightBounce;
    }

    gameObject.transform.position = targetPosition;
  }

}
