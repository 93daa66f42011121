/*
 * Clicking the shown tip shrinks it to zero scale over half a second, reversing the scroll's
 * tween.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level046Tip : MonoBehaviour, IPointerClickHandler
{
    public AudioClip paperSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        LeanTween.scale(gameObject, new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeInExpo);
        AudioManager.Instance.PlaySound(paperSound);
    }
}
