/*
 * Handles a click on the snow. When the selected inventory item is the spoon and the fire object
 * is active, it triggers the spoon's "AddSnow" animation, empties that cell, has the cauldron make
 * its key and plays two sounds.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level035Snow : MonoBehaviour, IPointerClickHandler
{
    public GameObject fire;
    public Entity spoonEntity;
    public Level035Cauldron cauldron;
    public Animator spoonViewAnimator;

    public AudioClip poisonSound;
    public AudioClip grabSound;
    public AudioClip stirSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        // All three conditions must hold, or the click does nothing.
        if (cell != null && cell.GetEntity().Equals(spoonEntity) && fire.activeSelf)
        {
            spoonViewAnimator.SetTrigger("AddSnow");
            cell.Clean();
            cauldron.MakeKey();

            AudioManager.Instance.PlaySound(poisonSound, 6f);
            AudioManager.Instance.PlaySound(stirSound, 3.5f);
        }
    }
}
