/*
 * Assembles the pump from items selected in the inventory in a fixed order: the body first, then
 * the lever once the body is placed, then the key once the lever is placed, which activates the
 * lever. Each accepted item triggers its animation, and Clean is called on its cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level047PumpStand : MonoBehaviour, IPointerClickHandler
{
    public Entity pumpBodyEntity, pumpLeverEntity, keyEntity;
    public Animator pumpBodyAnimator, pumpLeverAnimator, keyAnimator;
    public bool bodyPlaced, leverPlaced;
    public Level047Lever leverController;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // An item offered out of order matches no branch and stays in its cell.
        if (cell != null && cell.GetEntity().Equals(pumpBodyEntity))
        {
            pumpBodyAnimator.SetTrigger("Place");
            bodyPlaced = true;
            cell.Clean();
        }
        else if (cell != null && cell.GetEntity().Equals(pumpLeverEntity) && bodyPlaced)
        {
            pumpLeverAnimator.SetTrigger("Place");
            leverPlaced = true;
            cell.Clean();
        } else if (cell != null && cell.GetEntity().Equals(keyEntity) && leverPlaced)
        {
            keyAnimator.SetTrigger("Fix");
            cell.Clean();
            leverController.activated = true;
        }
    }
}
