/*
 * One light switch in a puzzle where a click flips the clicked button and each of its linked
 * buttons. The click first locks all buttons through the controller. Every flip fades its light
 * over half a second, and the controller checks for a solution when the clicked button's fade
 * ends.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level040Button : MonoBehaviour, IPointerClickHandler
{
    public GameObject light;
    public Level040Button[] linkedButtons;

    public bool activated;
    
    public Level040Controller controller;

    public AudioClip switchSound;

    /// <summary>
    /// The light starts fully shown or hidden, with no fade, so the inspector value of activated
    /// sets the starting state.
    /// </summary>
    private void Start()
    {
        if (activated)
        {
            light.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            light.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 0);
        }
    }

    public bool IsActivated()
    {
        return activated;
    }
    
    public void SwitchState(bool callInside)
    {
        bool mark = true;
        // XOR with true toggles activated.
        activated ^= mark;

        if (activated)
        {
            // Only the clicked button asks for a check when its fade ends, so one click leads to
            // one CheckPuzzle call.
            LeanTween.alpha(light, 1f, 0.5f).setOnComplete(() => { if (callInside) controller.CheckPuzzle(); });
        }
        else
        {
            LeanTween.alpha(light, 0f, 0.5f).setOnComplete(() => { if (callInside) controller.CheckPuzzle(); });
        }
        
        // Linked buttons receive false, so they toggle without flipping their own links. Two
        // buttons linked to each other therefore flip once each instead of recursing endlessly.
        if (callInside)
        {
            for (int i = 0; i < linkedButtons.Length; i++)
            {
                linkedButtons[i].SwitchState(false);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.Lock();
        SwitchState(true);
        
        AudioManager.Instance.PlaySound(switchSound);
    }
}
