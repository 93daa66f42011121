/*
 * Arrow button: on click it moves the field in its direction code (0 up, 1 down, 2 left, 3 right)
 * and plays a move sound.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level045Control : MonoBehaviour, IPointerClickHandler
{
    public int direction;
    public Level045Field field;

    public AudioClip moveSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        field.MoveByDirection(direction);
        AudioManager.Instance.PlaySound(moveSound);
    }
}
