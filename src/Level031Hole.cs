using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The hole accepts two items. The bucket fires "GetWater" and the net fires "GetTheFish"; each is
/// cleaned from the inventory and plays the water sound, at 0.6 and 0.8 respectively. Neither
/// depends on the other, and any other item is ignored.
/// </summary>
public class Level031Hole : MonoBehaviour, IPointerClickHandler
{
    public Entity bucketEntity;
    public Entity netEntity;

    public Animator bucketViewAnimator;
    public Animator netViewAnimator;

    public AudioClip waterSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(cell != null)
        {
            if(cell.GetEntity().Equals(bucketEntity))
            {
                bucketViewAnimator.SetTrigger("GetWater");
                cell.Clean();

                AudioManager.Instance.PlaySound(waterSound, 0.6f);
            }
            else if(cell.GetEntity().Equals(netEntity))
            {
                netViewAnimator.SetTrigger("GetTheFish");
                cell.Clean();

                AudioManager.Instance.PlaySound(waterSound, 0.8f);
            }
        }
    }
}
