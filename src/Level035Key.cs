/*
 * Start gives this object's Entity OnPickUp as its push action. When that action runs, the
 * cauldron slides to local x 2.5 over one second and a stone sound plays.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level035Key : MonoBehaviour
{

    public GameObject cauldron;

    public AudioClip stoneSound;

    private void Start()
    {
        gameObject.GetComponent<Entity>().SetOnPushAction(new System.Action(OnPickUp));
    }

    private void OnPickUp()
    {
        LeanTween.moveLocalX(cauldron, 2.5f, 1f).setEase(LeanTweenType.easeInOutExpo);
        AudioManager.Instance.PlaySound(stoneSound);
    }

}
