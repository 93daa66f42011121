/*
 * A click starts the memory mini-game: its object is activated and scaled in, and a start sound
 * plays. This collider is disabled so the game starts only once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level033Controller : MonoBehaviour, IPointerClickHandler
{
    public Level033MiniController controller;

    public AudioClip beginSound;

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        controller.gameObject.SetActive(true);
        controller.Show();
        gameObject.GetComponent<Collider2D>().enabled = false;

        AudioManager.Instance.PlaySound(beginSound);
    }

    #endregion

}
