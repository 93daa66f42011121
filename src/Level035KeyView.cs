/*
 * OpenDoors only forwards to the level controller's OpenRoom.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level035KeyView : MonoBehaviour
{

    public LevelController controller;

    public void OpenDoors()
    {
        controller.OpenRoom();
    }

}
