/*
 * An inventory slot that holds at most one Entity and uses its Toggle as the selection state.
 * Clicking an occupied, unticked cell either combines its entity with the selected cell's entity
 * or selects this cell alone. Clicking a ticked cell unticks it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Cell : MonoBehaviour, IPointerClickHandler
{
    public AudioClip cleanupSound;

    private AudioManager audioManager;
    private GameManager gameManager;
    private Toggle toggle;
    private Entity entity;

    // Use this for initialization
    void Start()
    {
        // Both managers are looked up on the object named GameManager, so that object must carry
        // both components.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        toggle = GetComponent<Toggle>();
    }

    public Entity GetEntity()
    {
        return entity;
    }

    public void SetEntity(Entity targetEntity)
    {
        entity = targetEntity;
    }

    public bool isEmpty()
    {
        return entity == null;
    }

    public Toggle GetToggle()
    {
        return toggle;
    }

    /// <summary>
    /// Destroys the held entity's object, empties the slot, unticks it and plays the cleanup sound.
    /// On an empty cell, only the reset and the sound happen.
    /// </summary>
    public void Clean()
    {
        if (GetEntity() != null)
        {
            Destroy(GetEntity().gameObject);
        }

        SetEntity(null);
        toggle.isOn = false;
        audioManager.PlaySound(cleanupSound);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!toggle.isOn)
        {
            if (!isEmpty())
            {
                Cell selectedCell = gameManager.GetInventoryController().FindSelectedCell();

                // The selected cell's entity decides whether the pair combines. If it lists this
                // cell's entity as a partner, both cells are cleaned and the combine result is
                // pushed with zero flight time.
                if (selectedCell != null && selectedCell.GetEntity().GetCombineWith() != null && selectedCell.GetEntity().EqualsCombineWith(GetEntity()))
                {
                    Entity combineResult = selectedCell.GetEntity().GetCombineResult();

                    selectedCell.Clean();
                    Clean();

                    // Both cells are cleaned first, so their slots are already empty when the
                    // result looks for a free cell.
                    combineResult.Push(0);
                }
                else
                {
                    // Otherwise any earlier selection is cleared before this cell is ticked and
                    // its entity's select handling runs.
                    gameManager.GetInventoryController().Deselect();
                    toggle.isOn = true;
                    GetEntity().OnSelect();
                }
            }
        }
        else
        {
            toggle.isOn = false;

            if (!isEmpty())
            {
                GetEntity().OnDeselect();
            }
        }
    }
}
