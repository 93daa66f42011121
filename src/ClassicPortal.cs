/*
 * Clicking a portal slides the shared room object over one second with quadratic easing: a portal
 * with leftPortal off returns the room to the origin, and one with it on shifts the room to x
 * -4.8.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClassicPortal : MonoBehaviour, IPointerClickHandler
{
    public bool leftPortal;
    public GameObject room;
    private Vector3 leftPosition, rightPosition;

    private void Start()
    {
        leftPosition = new Vector3(0, 0, 0);
        rightPosition = new Vector3(-4.8f, 0, 0);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!leftPortal)
        {
            LeanTween.moveLocal(room, leftPosition, 1f).setEase(LeanTweenType.easeInOutQuad);
        }
        else
        {
            LeanTween.moveLocal(room, rightPosition, 1f).setEase(LeanTweenType.easeInOutQuad);
        }
    }
}
