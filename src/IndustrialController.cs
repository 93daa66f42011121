/*
 * Forwards Lock and Unlock calls unchanged to the assigned level controller.
 */
using UnityEngine;

public class IndustrialController : MonoBehaviour
{
    public LevelController controller;
    public void Lock()
    {
        controller.Lock();
    }

    public void Unlock()
    {
        controller.Unlock();
    }
}
