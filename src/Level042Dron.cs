/*
 * Holds the ray object that Level042Droid switches off on success.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level042Dron : MonoBehaviour
{
    public GameObject ray;

    void Start()
    {
    }

    void Update()
    {
    }
}
