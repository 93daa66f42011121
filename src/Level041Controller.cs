using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Counts two planks down and opens the room when RemovePlank brings the count to exactly zero.
/// </summary>
public class Level041Controller : MonoBehaviour
{
    public LevelController controller;
    private int planksLeft;

    private void Start()
    {
        planksLeft = 2;
    }

    public void RemovePlank()
    {
        planksLeft--;

        if (planksLeft == 0)
        {
            controller.OpenRoom();
        }
    }
}
