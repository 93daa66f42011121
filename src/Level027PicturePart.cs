/*
 * A draggable puzzle piece that snaps into place when dropped near its target local position and
 * then asks the Level027MiniGame controller to check the puzzle. Drag start stores the pointer's
 * world point and the piece's position, so each drag frame moves the piece by the pointer's offset
 * rather than jumping it to the pointer. While held, the piece is scaled up and pulled forward in
 * z. On release it gets its stored z and normal scale back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level027PicturePart : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    /// <summary>
    /// Set in the inspector or copied from the current local position by BakeTargetPosition.
    /// </summary>
    public Vector2 targetPosition;
    private Vector2 touchPosition;
    private Vector2 initialPosition;
    public Vector3 dragPosition;

    public AudioClip onDragSound;
    public AudioClip successSound;
    private AudioManager audioManager;

    private float defaultZ;
    private bool placed = false;
    public Level027MiniGame controller;

    private void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        dragPosition = Vector2.zero;
        defaultZ = transform.position.z;
    }

    public void BakeTargetPosition()
    {
        targetPosition = transform.localPosition;
    }

    public bool IsPlaced()
    {
        return placed;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;

        LeanTween.scale(gameObject, new Vector3(0.01390323f, 0.01390323f, 0.01290323f), 0.3f);

        audioManager.PlaySound(onDragSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Example: the piece starts at x 1 and the pointer moves +0.5 in world x, so the piece
        // goes to x 1.5. The z of -0.4 keeps it in front while held.
        dragPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), -0.4f);
        transform.position = dragPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragPosition.Set(transform.position.x, transform.position.y, defaultZ + 0.00001f);
        transform.position = dragPosition;

        // Only x and y are compared, since the conversion to Vector2 drops z. The tolerance is
        // 0.005 local units.
        if (Vector2.Distance(targetPosition, transform.localPosition) < 0.005f)
        {
            transform.localPosition = new Vector3(targetPosition.x, targetPosition.y, -0.005f);
            // With the collider off, a placed piece takes no more drags.
            gameObject.GetComponent<Collider2D>().enabled = false;
            placed = true;
            controller.CheckPuzzle();

            audioManager.PlaySound(successSound);
        }

        LeanTween.scale(gameObject, new Vector3(0.01290323f, 0.01290323f, 0.01290323f), 0.3f);
    }


}
