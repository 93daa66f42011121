/*
 * Clicking the board plays its Move animation and turns off its collider, so it moves only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level050Board : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Animator>().SetTrigger("Move");
        gameObject.GetComponent<Collider2D>().enabled = false;
    }
}
