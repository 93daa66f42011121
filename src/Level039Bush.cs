/*
 * Lets the bush be dragged only sideways. The world-space x distance the pointer has moved since
 * the drag began is added to the starting x, while y and z stay fixed. The sound plays only if an
 * AudioManager was found at Start.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level039Bush : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler
{
    public float leftBounce;
    public float rightBounce;

    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;

    public AudioClip onDragSound;

    private AudioManager audioManager;

    private void Start()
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
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y, initialPosition.z);

        // A step outside the strict range between leftBounce and rightBounce is dropped, not
        // clamped, so the bush stays at its last position inside the range.
        if (targetPosition.x > leftBounce && targetPosition.x < rightBounce)
        {
            transform.position = targetPosition;
        }
    }
}
