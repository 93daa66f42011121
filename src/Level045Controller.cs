/*
 * The first click turns off this collider, plays a tap sound and shows the mini-game, scaling it
 * to full size over half a second.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;

public class Level045Controller : MonoBehaviour, IPointerClickHandler
{
    public GameObject miniGame;

    public AudioClip tapSound;

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Collider2D>().enabled = false;

        AudioManager.Instance.PlaySound(tapSound);
        
        miniGame.SetActive(true);
        LeanTween.scale(miniGame, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutExpo);
    }
}
