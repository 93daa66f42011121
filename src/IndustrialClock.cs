/*
 * Clicking the clock flips the industrial scene between past and future. It reads the animator's
 * current state on layer 0, fires the opposite trigger and its matching callback, and plays the
 * time sound either way; any state other than GoPast sends the scene to the past.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IndustrialClock : MonoBehaviour, IPointerClickHandler
{
    public Animator industrialAnimator;
    public AudioClip timeAudio;
    private new AudioManager audioManager;
    public System.Action onGoFuture, onGoPast;

    void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (industrialAnimator.GetCurrentAnimatorStateInfo(0).IsName("GoPast"))
        {
            industrialAnimator.SetTrigger("GoFuture");
            if (onGoFuture != null) onGoFuture();
        }
        else
        {
            industrialAnimator.SetTrigger("GoPast");
            if (onGoPast != null) onGoPast();
        }
        audioManager.PlaySound(timeAudio);
    }
}
