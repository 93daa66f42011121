using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Using the key item on the doors fires the key view's "Unlock" trigger and cleans the key from
/// the inventory. It also disables the collider, so the doors take no further clicks.
/// </summary>
public class Level035Doors : MonoBehaviour, IPointerClickHandler
{

    public Entity keyEntity;
    public Animator keyViewAnimator;

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(cell != null)
        {
            if(cell.GetEntity().Equals(keyEntity))
            {
                keyViewAnimator.SetTrigger("Unlock");
                cell.Clean();
                gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    #endregion
}
