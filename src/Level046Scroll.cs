/*
 * Clicking the scroll grows the tip object to full scale over half a second and plays the paper
 * sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level046Scroll : MonoBehaviour, IPointerClickHandler
{
    public GameObject tip;
    public AudioClip paperSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        LeanTween.scale(tip, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeOutExpo);
        AudioManager.Instance.PlaySound(paperSound);
    }
}
