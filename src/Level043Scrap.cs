/*
 * OpenDoors asks the level controller to open the room.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level043Scrap : MonoBehaviour
{
    public LevelController levelController;
    
    private void OpenDoors()
    {
        levelController.OpenRoom();
    }
}
