/*
 * A door slid horizontally by dragging, kept strictly between leftBounce and rightBounce. Its
 * collider is turned off at drag start. If released 0.8 or less from where the drag began, it
 * snaps back in 0.1 seconds and the collider returns when that tween completes. Released farther,
 * it stays put and the collider stays off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level034Door : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float leftBounce;
    public float rightBounce;

    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private bool locked;

    private System.Action onReturnedOnPlace;

    public AudioClip onDragSound;

    private void Start()
    {
        onReturnedOnPlace = new System.Action(OnReturnedOnPlace);
        targetPosition = Vector3.zero;
    }

    private void OnReturnedOnPlace()
    {
        gameObject.GetComponent<Collider2D>().enabled = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;

        AudioManager.Instance.PlaySound(onDragSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Only x follows the pointer; y and z keep their drag-start values.
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);

        if(targetPosition.x > leftBounce && targetPosition.x < rightBounce)
        {
            transform.position = targetPosition;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Only x moves during the drag, so this distance is the horizontal travel.
        if(Vector2.Distance(initialPosition, transform.position) > 0.8f)
        {

        }
        else
        {
            LeanTween.moveX(gameObject, initialPosition.x, 0.1f).setOnComplete(onReturnedOnPlace);
        }
    }
}
