/*
 * Opens the box in two stages. While opened is false, a click with the screwdriver selected clears
 * that item and triggers "Open". PauseAnimation sets opened and freezes the animator at speed 0.
 * The next click turns off the collider and resumes the animation at speed 1. OpenTube opens the
 * tube and enables the scrap collider.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level043Box : MonoBehaviour, IPointerClickHandler
{
    public Entity screwdriverEntity;
    public Collider2D scrapCollider;
    private bool opened;

    public Animator tubeAnimator;

    void Start()
    {
        opened = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!opened)
        {
            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

            if (cell != null && cell.GetEntity().Equals(screwdriverEntity))
            {
                cell.Clean();
                gameObject.GetComponent<Animator>().SetTrigger("Open");
            }
        }
        else
        {
            gameObject.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<Animator>().speed = 1f;
        }
    }

    private void PauseAnimation()
    {
        opened = true;
        gameObject.GetComponent<Animator>().speed = 0f;
    }

    private void OpenTube()
    {
        tubeAnimator.SetTrigger("Open");
        scrapCollider.enabled = true;
    }
}
