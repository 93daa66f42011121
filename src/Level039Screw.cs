/*
 * A click with the key selected triggers the "Remove" animations on both the screw and the key
 * view, after first moving the key view onto the screw. The key stays in the inventory. OnRemoved
 * passes one removed screw on to the lock.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level039Screw : MonoBehaviour, IPointerClickHandler
{
    public Entity keyEntity;
    public GameObject keyView;
    public Animator keyViewAnimator;
    public Level039Lock lockController;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        
        if (cell != null && cell.GetEntity().Equals(keyEntity))
        {
            gameObject.GetComponent<Animator>().SetTrigger("Remove");
            
            keyView.transform.position = gameObject.transform.position;
            keyViewAnimator.SetTrigger("Remove");
        }
    }

    public void OnRemoved()
    {
        lockController.RemoveScrew();
    }
}
