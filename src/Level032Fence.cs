using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Using the cutters on the fence fires its "CutCircle" trigger and cleans them from the inventory.
/// PlayFenceSound and PlayCutSound each play one clip. OpenRoom disables this collider, so the
/// fence takes no more clicks, and then opens the room.
/// </summary>
public class Level032Fence : MonoBehaviour, IPointerClickHandler
{

    public Entity cuttersEntity;
    public Animator fenceAnimator;
    public LevelController controller;

    public AudioClip cutSound;
    public AudioClip fenceSound;

    public void OpenRoom()
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        controller.OpenRoom();
    }

    public void PlayFenceSound()
    {
        AudioManager.Instance.PlaySound(fenceSound);
    }

    public void PlayCutSound()
    {
        AudioManager.Instance.PlaySound(cutSound);
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if(cell != null)
        {
            if(cell.GetEntity().Equals(cuttersEntity))
            {
                fenceAnimator.SetTrigger("CutCircle");
                cell.Clean();
            }
        }
    }

    #endregion
}
