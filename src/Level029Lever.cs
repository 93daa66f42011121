using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking the lever fires its "On" trigger, plays the open sound and disables its collider, so it
/// reacts only once. OpenRoom only forwards to the level controller.
/// </summary>
public class Level029Lever : MonoBehaviour, IPointerClickHandler
{

    public LevelController controller;

    public AudioClip openSound;
    private AudioManager audioManager;

    private void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OpenRoom()
    {
        controller.OpenRoom();
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.GetComponent<Animator>().SetTrigger("On");
        gameObject.GetComponent<Collider2D>().enabled = false;
        audioManager.PlaySound(openSound);
    }

    #endregion

}
