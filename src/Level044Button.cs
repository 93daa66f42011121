/*
 * Keypad button that sends its value string to the shared Level044Controller instance on click and
 * plays a tap sound.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level044Button : MonoBehaviour, IPointerClickHandler
{
    public string value;

    public AudioClip tapSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        Level044Controller.Instance.EnterCharacter(value);
        AudioManager.Instance.PlaySound(tapSound);
    }
}
