/*
 * When OnPlace is called, the level controller opens the room.
 */
using UnityEngine;

public class Level048FinalPlank : MonoBehaviour
{
    public LevelController controller;
    void OnPlace()
    {
        controller.OpenRoom();
    }
}
