using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking the floor with the bucket fires "Pour" and sets waterOnFloor. After that, the fish item
/// fires its "Use" trigger with the splash and electricity sounds. Each accepted item is cleaned
/// from the inventory. Until the water is down, the fish is ignored.
/// </summary>
public class Level031Floor : MonoBehaviour, IPointerClickHandler
{

    public Entity bucketEntity;
    public Entity fishEntity;

    public Animator bucketViewAnimator;
    public Animator fishViewAnimation;

    /// <summary>
    /// Set only by a bucket pour; it is never cleared here.
    /// </summary>
    private bool waterOnFloor;

    public AudioClip waterPour;
    public AudioClip waterSplash;
    public AudioClip electricity;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null)
        {
            if (cell.GetEntity().Equals(bucketEntity))
            {
                bucketViewAnimator.SetTrigger("Pour");
                cell.Clean();
                waterOnFloor = true;

                AudioManager.Instance.PlaySound(waterPour, 0.7f);
            }
            else if (cell.GetEntity().Equals(fishEntity) && waterOnFloor)
            {
                fishViewAnimation.SetTrigger("Use");
                cell.Clean();

                AudioManager.Instance.PlaySound(waterSplash, 1f);
                AudioManager.Instance.PlaySound(electricity, 1.1f);
            }
        }
    }
}
