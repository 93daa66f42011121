using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Using the keys item on the door fires the keys view's "Use" trigger, cleans the keys from the
/// inventory and plays the key sound at 0.7. Any other item is ignored.
/// </summary>
public class Level031Door : MonoBehaviour, IPointerClickHandler
{

    public Entity keysEntity;

    public Animator keysViewAnimator;

    public AudioClip keysSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null)
        {
            if (cell.GetEntity().Equals(keysEntity))
            {
                keysViewAnimator.SetTrigger("Use");
                cell.Clean();

                AudioManager.Instance.PlaySound(keysSound, 0.7f);
            }
        }
    }
}
