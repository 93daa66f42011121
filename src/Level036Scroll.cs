/*
 * The first click opens the scroll. It turns off the scroll's own collider so the click works
 * once, triggers "Open", enables the wheel's collider and plays a paper sound. ShowTip fades the
 * tip in over a quarter second.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level036Scroll : MonoBehaviour, IPointerClickHandler
{
    public GameObject tip;
    public Collider2D wheelCollider;
    public AudioClip paperSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.GetComponent<Animator>().SetTrigger("Open");

        wheelCollider.enabled = true;

        AudioManager.Instance.PlaySound(paperSound);
    }

    public void ShowTip()
    {
        LeanTween.alpha(tip, 1f, 0.25f);
    }
}
