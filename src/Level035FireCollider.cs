using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Using the torch item here fires the torch view's "FireLeftTorch" trigger, cleans the torch from
/// the inventory and plays the fire sound at 1.0. Any other item, or no selection, does nothing.
/// </summary>
public class Level035FireCollider : MonoBehaviour, IPointerClickHandler
{

    public Entity torchEntity;
    public Animator torchViewEntity;

    public AudioClip fireSound;

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(cell != null)
        {
            if(cell.GetEntity().Equals(torchEntity))
            {
                torchViewEntity.SetTrigger("FireLeftTorch");
                cell.Clean();

                AudioManager.Instance.PlaySound(fireSound, 1f);
            }
        }
    }

    #endregion
}
