/*
 * DestroyPlank fades out the long plank, places both plank pieces and lets the hole accept the
 * saw.
 */
using UnityEngine;

public class Level048Saw : MonoBehaviour
{
    public Animator plank00Animator, plank01Animator;
    public GameObject longPlank;
    public Level048Hole hole;

    private void DestroyPlank()
    {
        LeanTween.alpha(longPlank, 0f, 0.5f);
        plank00Animator.SetTrigger("Place");
        plank01Animator.SetTrigger("Place");
        hole.readyToPlace = true;
    }
}
