using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One colored button of a code lock. Pressing shrinks it to 0.8 scale and plays a tap sound.
/// Releasing restores full scale and sends its color string to the Level030Controller as the next
/// password character, so the input counts on release, not on press.
/// </summary>
public class Level030Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 normalScale;
    private Vector3 downScale;

    public string color;
    public Level030Controller controller;
    private AudioManager audioManager;
    public AudioClip touchSound;

    private void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        normalScale = Vector3.one;
        downScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        LeanTween.scale(gameObject, downScale, 0.1f);

        audioManager.PlaySound(touchSound);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        LeanTween.scale(gameObject, normalScale, 0.1f);

        controller.EnterPasswordCharacter(color);
    }

}
