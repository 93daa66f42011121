/*
 * Disables the door's collider so it takes no more clicks, then opens the room.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level031Keys : MonoBehaviour
{
    public BoxCollider2D doorsCollider;
    public LevelController controller;

    public void OpenRoom()
    {
        doorsCollider.enabled = false;
        controller.OpenRoom();
    }
}
