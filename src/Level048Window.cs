/*
 * One click opens the window: the collider turns off at once, then the closed sprite fades out
 * while the open one fades in.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level048Window : MonoBehaviour, IPointerClickHandler
{
    public GameObject windowOpened;

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
        LeanTween.alpha(windowOpened, 1f, 0.5f);
        LeanTween.alpha(gameObject, 0f, 0.5f);
    }
}
