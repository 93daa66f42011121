/*
 * Cogs are dragged freely and dropped onto the field's shafts. Each cog remembers its shaft and
 * each shaft its cog, and both links are kept in step on every drop. The field is checked for a
 * solution after each placement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level049Cog : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Level049Field field;
    public int size;
    private Level049Shaft currentShaft;
    private Vector3 initialPosition, touchPosition, targetPosition;
    public AudioClip dragSound, placeSound;

    // Start is called before the first frame update
    void Start()
    {
        targetPosition = new Vector3();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlaySound(dragSound);
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Z is pinned to -1 while X and Y follow the pointer's world offset from the drag start.
        targetPosition.Set(
            initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x),
            initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), -1);
            transform.position = targetPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A drop counts only within 0.4 units of a shaft; otherwise the cog returns to where the
        // drag began.
        Level049Shaft newShaft = field.FindShaftForCog(gameObject.transform);
        if (newShaft != null)
        {
            if (newShaft.GetCog() == null)
            {
                // Moving to an empty shaft frees the shaft this cog held, if any.
                if (currentShaft != null)
                {
                    currentShaft.SetCog(null);
                }
                currentShaft = newShaft;
            }
            else
            {
                // Dropping a cog back on its own shaft also lands here, with oldCog equal to this,
                // and the steps below leave that pairing unchanged.
                Level049Cog oldCog = newShaft.GetCog();
                // Swap case: the other cog moves to this cog's previous shaft, or, on this cog's
                // first placement, to where the drag started.
                if (currentShaft != null)
                {
                    currentShaft.SetCog(oldCog);
                }
                oldCog.currentShaft = currentShaft;
                oldCog.gameObject.transform.position = currentShaft != null ? currentShaft.gameObject.transform.position : initialPosition;
                currentShaft = newShaft;
            }
            gameObject.transform.position = currentShaft.gameObject.transform.position;
            currentShaft.SetCog(this);
            // Only a cog of the shaft's required size is turned to the shaft's set angle; a cog of
            // the wrong size keeps its current rotation.
            if (currentShaft.requiredSize == size)
            {
                gameObject.transform.eulerAngles = new Vector3(0, 0, currentShaft.validSizeCogRotation);
            }
            field.CheckPuzzle();
            AudioManager.Instance.PlaySound(placeSound);
        }
        else
        {
            gameObject.transform.position = initialPosition;
        }
    }
}
