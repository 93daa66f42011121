/*
 * Reacts to a click on a chain when the selected inventory item is one of bowlEntities. It
 * triggers the bowl's left or right shot animation according to the left flag, uses and clears the
 * item, and plays a wind sound.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level038Chain : MonoBehaviour, IPointerClickHandler
{
    public Entity[] bowlEntities;
    public Animator bowlAnimator;
    public bool left;

    public AudioClip windSound;

    /// <summary>
    /// Linear search that compares with Equals. It returns false when the array is empty, so with
    /// no entities listed no item works.
    /// </summary>
    private bool IsEntityInRequires(Entity entity)
    {
        for (int i = 0; i < bowlEntities.Length; i++)
        {
            if (bowlEntities[i].Equals(entity))
            {
                return true;
            }
        }
        
        return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && IsEntityInRequires(cell.GetEntity()))
        {
            if (left)
            {
                bowlAnimator.SetTrigger("ShotLeft");
            }
            else
            {
                bowlAnimator.SetTrigger("ShotRight");
            }
            
            cell.GetEntity().Use();
            cell.Clean();
            
            AudioManager.Instance.PlaySound(windSound, 1f);
        }
    }
}
