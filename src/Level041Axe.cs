/*
 * Each destroy method triggers its plank's "Destroy" animation, reports one plank removed to the
 * controller and plays the hit sound.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level041Axe : MonoBehaviour
{
    public Level041Controller controller;
    public Animator plank01Animator;
    public Animator plank02Animator;

    public AudioClip hitSound;

    public void DestroyPlank01()
    {
        plank01Animator.SetTrigger("Destroy");
        controller.RemovePlank();
        AudioManager.Instance.PlaySound(hitSound);
    }

    public void DestroyPlank02()
    {
        plank02Animator.SetTrigger("Destroy");
        controller.RemovePlank();
        AudioManager.Instance.PlaySound(hitSound);
    }
}
