/*
 * A click with the axe selected turns off this plank's own collider so it works once, then fires
 * the axe animator trigger named by trigger. The axe stays in the inventory.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level041Plank : MonoBehaviour, IPointerClickHandler
{
    public Entity axeEntity;
    public string trigger;
    public Animator axeAnimator;
    
    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        
        if (cell != null && cell.GetEntity().Equals(axeEntity))
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            axeAnimator.SetTrigger(trigger);
        }
    }
}
