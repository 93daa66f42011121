/*
 * A single click fires Show on the tip animator, then the collider is disabled so later clicks are
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level050Tip : MonoBehaviour, IPointerClickHandler
{
    public Animator tipAnimator;
    public void OnPointerClick(PointerEventData eventData)
    {
        tipAnimator.SetTrigger("Show");
        gameObject.GetComponent<Collider2D>().enabled = false;
    }
}
