/*
 * One square of the grid. It keeps an integer state, shows the field's sprite for that state
 * whenever the state is set, and passes clicks to the field.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level045Cell : MonoBehaviour, IPointerClickHandler
{
    public Level045Field field;

    private int state;

    public int GetState()
    {
        return state;
    }

    public void SetState(int targetState)
    {
        state = targetState;
        gameObject.GetComponent<SpriteRenderer>().sprite = field.GetDrawableByState(state);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        field.SelectCell(this);
    }
}
