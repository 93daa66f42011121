/*
 * Lets the player slide the cover sideways; pulling it to x 1.5 or beyond finishes the step,
 * enabling the pump and key colliders and draining the water.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level047Cover : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public float leftBounce, rightBounce;
    private Vector3 initialPosition, touchPosition, targetPosition;
    public AudioClip onDragSound, waterSound;
    private AudioManager audioManager;
    public GameObject water;
    public Collider2D pumpCollider, keyCollider;

    void Start()
    {
        targetPosition = new Vector3();
        audioManager = FindObjectOfType<AudioManager>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
        if (audioManager != null)
        {
            audioManager.PlaySound(onDragSound);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The cover follows only the pointer's world X offset from where the drag began, while Y
        // and Z stay fixed. Example: initial x 0, touch at 1 and pointer at 2.6 give a target x of
        // 1.6.
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);
        // Both bounds are exclusive, and a target outside them leaves the cover where it last was.
        if (targetPosition.x > leftBounce && targetPosition.x < rightBounce)
        {
            transform.position = targetPosition;
        }
        if (transform.position.x >= 1.5f)
        {
            // A disabled component gets no further drag events from the event system, so the
            // finishing actions run only once.
            enabled = false;
            pumpCollider.enabled = true;
            keyCollider.enabled = true;
            LeanTween.moveLocalY(water, -3.8f, 2f).setEase(LeanTweenType.easeInOutExpo);
            AudioManager.Instance.PlaySound(waterSound);
        }
    }
}
