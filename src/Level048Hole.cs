/*
 * Once the saw step sets readyToPlace, clicking the hole with the saw selected plays the plank
 * placing animation, cleans the cell and disables the collider, so this happens once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level048Hole : MonoBehaviour, IPointerClickHandler
{
    public Entity sawEntity;
    public Animator plankViewAnimator;
    public bool readyToPlace;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(sawEntity) && readyToPlace)
        { 
            plankViewAnimator.SetTrigger("Place");
            cell.Clean();
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }
}
