/*
 * Counts three locks down. The room opens when RemoveLock brings the count to exactly zero, and
 * later calls do nothing more.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level039Controller : MonoBehaviour
{
    private int locksLeft;
    public LevelController controller;

    private void Start()
    {
        locksLeft = 3;
    }

    public void RemoveLock()
    {
        locksLeft--;

        if (locksLeft == 0)
        {
            controller.OpenRoom();
        }
    }
}
