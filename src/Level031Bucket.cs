/*
 * Activates the water object on the floor and fades its alpha to 1 over 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level031Bucket : MonoBehaviour
{

    public GameObject water;

    public void ShowWaterOnTheFloor()
    {
        water.SetActive(true);

        LeanTween.alpha(water, 1f, 0.6f);
    }
}
