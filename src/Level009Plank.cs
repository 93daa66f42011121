/*
 * Plank that can be dragged freely within a rectangle and falls away when pulled far enough.
 * Dragging moves it by the pointer's offset from where the drag began and ignores positions
 * outside the bounds. On release it either tweens down and opens the room, or springs back to
 * where the scene placed it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level009Plank : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
  
  public float leftBounce;
  public float rightBounce;
  public float downBounce;
  public float topBounce;

  private Vector3 initialPosition;
  private Vector3 touchPosition;
  private Vector3 targetPosition;
  private Vector3 defaultPosition;

  public LevelController controller;
  private System.Action onDropComplete;

  private AudioManager audioManager;
  public AudioClip dragSound;
  public AudioClip hitSound;

  private void Start () {
    this.audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    this.targetPosition = new Vector3();
    this.defaultPosition = this.gameObject.transform.position;
    // Stored once, so every tween completion uses the same delegate.
    this.onDropComplete = OnDropComplete;
  }

  private void OnDropComplete() {
    this.controller.OpenRoom();
    this.audioManager.PlaySound(this.hitSound);
  }
  
  public void OnBeginDrag(PointerEventData eventData) {
    this.touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
    this.initialPosition = this.gameObject.transform.position;
    this.audioManager.PlaySound(this.dragSound);
  }

  public void OnDrag(PointerEventData eventData) {
    this.targetPosition.Set (
      this.initialPosition.x + Camera.main.ScreenToWorldPoint(eventData.position).x - this.touchPosition.x,
      this.initialPosition.y + Camera.main.ScreenToWorldPoint(eventData.position).y - this.touchPosition.y,
      this.initialPosition.z
    );

    if(this.targetPosition.x > this.leftBounce && this.targetPosition.x < this.rightBounce &&
        this.targetPosition.y > this.downBounce && this.targetPosition.y < this.topBounce) {
      this.gameObject.transform.position = targetPosition;
    }
  }

  public void OnEndDrag (PointerEventData eventData) {
    // Distance is measured from the plank's position at scene start, not from the start of this
    // drag: from (0,0), a release at (0.5,0.6) is about 0.78 away, so the plank drops. The
    // collider goes off first so the falling plank cannot be dragged again.
    if (Vector3.Distance(this.defaultPosition, this.gameObject.transform.position) > 0.7f) {
      gameObject.GetComponent<Collider2D>().enabled = false;
      LeanTween.move(gameObject, new Vector3(defaultPosition.x, -1, -2), 0.5f).setOnComplete(this.onDropComplete);
    } else {
      LeanTween.move(gameObject, this.defaultPosition, 0.5f);
    }
  }

}
