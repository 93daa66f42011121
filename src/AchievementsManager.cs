/*
 * Calls Sync on every assigned achievement controller, in array order, whenever UpdateControllers
 * runs.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour
{
    public AchievementController[] controllers;

    public void UpdateControllers()
    {
        foreach (AchievementController controller in controllers)
        {
            controller.Sync();
        }
    }
}
