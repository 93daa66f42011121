/*
 * A click with the screw item selected turns off the doors' own collider so it works once, clears
 * the item from its cell, triggers the screw view's "Break" animation and plays the unlock sound.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level043Doors : MonoBehaviour, IPointerClickHandler
{
    public Entity screwEntity;
    public Animator screwViewAnimator;
    
    public AudioClip unlockSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && cell.GetEntity().Equals(screwEntity))
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            
            cell.Clean();
            
            screwViewAnimator.SetTrigger("Break");
            
            AudioManager.Instance.PlaySound(unlockSound, 1f);
        }
    }
}
