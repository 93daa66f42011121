/*
 * Clicking the box swaps its closed sprite for the open one and marks it opened, which the floor
 * cogs check. When the third cog is added, the puzzle field is activated and scaled up.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level049Box : MonoBehaviour, IPointerClickHandler
{
    public GameObject boxOpened, field;
    private bool opened;
    private int cogsFound;
    public AudioClip openSound, showSound;

    void Start()
    {
        cogsFound = 0;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        LeanTween.alpha(gameObject, 0f, 0.5f);
        LeanTween.alpha(boxOpened, 1f, 0.5f);
        opened = true;
        AudioManager.Instance.PlaySound(openSound);
    }

    public void AddCog()
    {
        cogsFound++;
        // Because the test is for equality, the field appears only on the third call.
        if (cogsFound == 3)
        {
            AudioManager.Instance.PlaySound(showSound);
            field.SetActive(true);
            LeanTween.scale(field, new Vector3(1f, 1f, 1f), 1f);
        }
    }

    public bool IsOpened()
    {
        return opened;
    }
}
