/*
 * The long plank slides along a slope while dragged. Once it is dragged near the left bound it
 * locks in place. Clicking it then with the saw selected starts the saw's Destroy animation and
 * disables further clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level048LongPlank : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler
{
    public float leftBounce, rightBounce;
    private Vector3 initialPosition, touchPosition, targetPosition;
    public AudioClip onDragSound;
    private AudioManager audioManager;
    private bool readyToDestroy;
    public Entity sawEntity;
    public Animator sawViewAnimator;

    void Start()
    {
        targetPosition = new Vector3();
        audioManager = FindObjectOfType<AudioManager>();
        readyToDestroy = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!readyToDestroy)
        {
            touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
            initialPosition = transform.position;
            if (audioManager != null)
            {
                audioManager.PlaySound(onDragSound);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!readyToDestroy)
        {
            targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
            // Y is derived from X along a fixed slope: x 5.5 gives y 0.55, and x 0.5 gives y 1.05.
            targetPosition.y = (5.5f - targetPosition.x) * 0.1f + 0.55f;
            // Both bounds are exclusive; outside them the plank stays at its last position.
            if (targetPosition.x > leftBounce && targetPosition.x < rightBounce)
            {
                transform.position = targetPosition;
            }
            // This test uses the target rather than the applied position, so dragging beyond the
            // left bound also counts. Example: with leftBounce 0, a target x of 0.8 sets
            // readyToDestroy, and after that all drags are ignored.
            if (targetPosition.x < leftBounce + 1)
            {
                readyToDestroy = true;
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(sawEntity) && readyToDestroy)
        {
            sawViewAnimator.SetTrigger("Destroy");
            cell.Clean();
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }
}
