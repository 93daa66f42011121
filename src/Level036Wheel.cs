/*
 * Turns the wheel to follow the pointer around its screen-space centre and adds up the signed
 * rotation of each press. On release the total must lie within 30 degrees of the current entry in
 * targetValues. A hit lights that target's red line and moves on to the next target. A miss fades
 * every line and starts again from the first. After the fourth hit the wheel's collider turns off,
 * the scroll and wheel slide aside and the room opens.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level036Wheel : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private float[] targetValues = {360, 720, 180, 540};
    private Vector2 dragPosition;
    private Vector2 centerPosition;
    private float angle;
    private float angleOffset;
    private float rotation;
    private float previousZ;
    private float deltaZ;
    private int currentTargetIndex;

    public SpriteRenderer[] targetRedLines;
    
    public GameObject wheelWrapper;
    public GameObject scroll;
    
    public LevelController controller;
    
    public AudioClip successSound;
    public AudioClip dragSound;

    private void Start()
    {
        dragPosition = new Vector2();
        currentTargetIndex = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        centerPosition = Camera.main.WorldToScreenPoint(transform.position);
        dragPosition = eventData.position - centerPosition;
        // The offset holds the gap between the wheel's angle and the grab angle, so the wheel does
        // not jump to the pointer on the first drag. For example, a wheel at 90 degrees grabbed at
        // 0 degrees gives an offset of 90.
        angleOffset = (Mathf.Atan2(transform.right.y, transform.right.x) - Mathf.Atan2(dragPosition.y, dragPosition.x)) * Mathf.Rad2Deg;

        // Resetting here measures each press on its own, from press to release.
        rotation = 0;
        previousZ = transform.eulerAngles.z;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(dragSound);
    }

    public void OnDrag(PointerEventData eventData)
    {
        dragPosition = eventData.position - centerPosition;
        angle = Mathf.Atan2(dragPosition.y, dragPosition.x) * Mathf.Rad2Deg;

        transform.eulerAngles = new Vector3(0f, 0f, angle + angleOffset);
        
        // Previous minus new, so a clockwise turn (z falling) adds positive rotation.
        deltaZ = previousZ - transform.eulerAngles.z;

        // eulerAngles.z wraps within 0 to 360. A step across the wrap shows as a jump near 360,
        // for example 2 to 358 gives -356. The 200 limit skips that step so it does not count as a
        // full turn.
        if (Mathf.Abs(deltaZ) < 200)
        {
            rotation += deltaZ;
        }
        
        previousZ = transform.eulerAngles.z;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float targetValue = targetValues[currentTargetIndex];

        // For the first target, 360, totals strictly between 330 and 390 pass.
        if (rotation > targetValue - 30 && rotation < targetValue + 30)
        {
            LeanTween.alpha(targetRedLines[currentTargetIndex].gameObject, 1f, 0.3f);
            currentTargetIndex++;

            // Four target values exist, so reaching 4 means every target was matched in order.
            if (currentTargetIndex >= 4)
            {
                gameObject.GetComponent<Collider2D>().enabled = false;

                LeanTween.moveLocalX(scroll, -3f, 1f).setEase(LeanTweenType.easeInOutExpo);
                LeanTween.moveLocalX(wheelWrapper, 2f, 1f).setEase(LeanTweenType.easeInOutExpo);

                controller.OpenRoom();
                
                AudioManager.Instance.PlaySound(successSound);
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                LeanTween.alpha(targetRedLines[i].gameObject, 0f, 0.3f);
            }

            currentTargetIndex = 0;
        }
    }
}
