/*
 * Dragging the chain moves the elevator container vertically by the pointer's world y offset, kept
 * strictly between bottomBounce and topBounce. On release close enough to the bottom limit, the
 * chain stops taking drags and the elevator tweens over three seconds to local y -0.01. Only when
 * that tween completes are the room's doors marked open.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level034Chain : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public Transform elevatorContainerTransform;
    public float topBounce;
    public float bottomBounce;

    private Vector3 initialPosition;
    private Vector3 touchPosition;

    private Vector3 targetPosition;

    private System.Action onElevatorPlaced;

    public AudioClip onDragSound;

    public RoomController roomController;

    public AudioClip chainSound;
    public AudioClip successSound;

    private void Start()
    {
        targetPosition = Vector3.zero;
        onElevatorPlaced = new System.Action(OnElevatorPlaced);
    }

    private void OnElevatorPlaced()
    {
        roomController.SetDoorsOpened();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = elevatorContainerTransform.position;

        AudioManager.Instance.PlaySound(chainSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Only y follows the pointer. Example: the container starts at y 1.0 and the pointer moves
        // down 0.4, so the target is y 0.6.
        targetPosition.Set(initialPosition.x, initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);

        // A step outside the range is dropped, not clamped, so the container stays at its last
        // valid position.
        if (targetPosition.y > bottomBounce && targetPosition.y < topBounce)
        {
            elevatorContainerTransform.position = targetPosition;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Compares world y with bottomBounce; anything less than 0.15 above it counts. Example:
        // with a bottom of 0, y 0.1 qualifies.
        if(elevatorContainerTransform.position.y - bottomBounce < 0.15f)
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            LeanTween.moveLocalY(elevatorContainerTransform.gameObject, -0.01f, 3f).setEase(LeanTweenType.easeInExpo).setOnComplete(onElevatorPlaced);
            AudioManager.Instance.PlaySound(successSound);
        }
    }

}
