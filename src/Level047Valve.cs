/*
 * Dragging around the valve's center turns it and adds up the rotation. After 720 degrees in total
 * it disables itself, enables the cover collider and lowers the water by 3 units. OnPointerDown
 * sets the center and grab offset that every drag step uses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level047Valve : MonoBehaviour, IBeginDragHandler, IDragHandler, IPointerDownHandler
{
    // Center of Circle
    private Vector2 dragPosition, centerPosition;
    float angle, angleOffset, rotation, previousZ, deltaZ;
    public GameObject water;
    public Collider2D coverCollider;
    public AudioClip rotateSound, waterSound;

    // Use this for initialization
    void Start()
    {
        dragPosition = new Vector2();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        centerPosition = Camera.main.WorldToScreenPoint(transform.position);

        dragPosition = eventData.position - centerPosition;
        // angleOffset keeps the grabbed point fixed relative to the valve, so the valve does not
        // snap to the pointer. Example: with the right axis at 0 degrees and the grab at 90, the
        // offset is -90, and moving the pointer to 120 sets Z to 30.
        angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(dragPosition.y, dragPosition.x)) * Mathf.Rad2Deg;

        previousZ = transform.eulerAngles.z;

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(rotateSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragPosition = eventData.position - centerPosition;
        angle = (Mathf.Atan2(dragPosition.y, dragPosition.x)) * (180f / Mathf.PI);

        transform.eulerAngles = new Vector3(0, 0, angle + angleOffset);

        deltaZ = previousZ - transform.eulerAngles.z;

        // eulerAngles.z stays within 0 to 360, so crossing that seam yields a delta near 360 (359
        // to 1 gives 358), and this filter discards it.
        if (Mathf.Abs(deltaZ) < 100f) // Rule out super large deltas when the direction jumps suddenly
        {
            // Absolute deltas are summed, so turning in either direction counts toward 720.
            rotation += Mathf.Abs(deltaZ);
        }
        
        previousZ = transform.eulerAngles.z;

        if (rotation >= 720f)
        {
            enabled = false;
            coverCollider.enabled = true;
            LeanTween.moveLocalY(water, water.transform.localPosition.y - 3f, 2f).setEase(LeanTweenType.easeInOutExpo);
            AudioManager.Instance.PlaySound(waterSound);
        }
    }
}
