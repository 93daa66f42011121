/*
 * Offers two calls: one marks the level's room opened through its controller, and the other plays
 * the open doors sound.
 */
using UnityEngine;

public class RoomController : MonoBehaviour
{
    public AudioClip openDoorsSound;
    public LevelController levelController;

    public void SetDoorsOpened()
    {
        levelController.SetRoomOpened();
    }

    public void PlayOpenDoorsSound()
    {
        AudioManager.Instance.PlaySound(openDoorsSound);
    }
}
