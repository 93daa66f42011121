/*
 * Turns on the cauldron fire object when ActivateCauldrunFire is called.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level035Torch : MonoBehaviour
{
    public GameObject cauldrunFire;

    public void ActivateCauldrunFire()
    {
        cauldrunFire.SetActive(true);
    }
}
