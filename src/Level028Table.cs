using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking the table with a selected inventory item places items in a fixed order: the bucket at
/// any time, the garbage only after the bucket, and the matches only after the garbage. Each
/// accepted item fires its animator trigger and is cleaned from its cell. Any other item, or one
/// used out of order, is left in its cell.
/// </summary>
public class Level028Table : MonoBehaviour, IPointerClickHandler
{

    public Entity bucketEntity;
    public Entity garbageEntity;
    public Entity matchesEntity;

    public LevelController levelController;

    public Animator bucketAnimator;
    public Animator garbageAnimator;
    public Animator matchesAnimator;

    private GameManager gameManager;
    private bool bucketPlaced;
    private bool garbagePlaced;

    private void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A null cell means nothing is selected, so the click does nothing.
        Cell cell = gameManager.GetInventoryController().FindSelectedCell();

        if (cell != null)
        {
            if(cell.GetEntity().Equals(bucketEntity))
            {
                bucketPlaced = true;
                bucketAnimator.SetTrigger("Place");
                cell.Clean();
            }
            else if (cell.GetEntity().Equals(garbageEntity) && bucketPlaced)
            {
                garbagePlaced = true;
                garbageAnimator.SetTrigger("Place");
                cell.Clean();
            }
            else if (cell.GetEntity().Equals(matchesEntity) && garbagePlaced)
            {
                matchesAnimator.SetTrigger("Use");
                cell.Clean();
            }
        }
    }

}
