/*
 * Three parameterless methods each play one assigned clip through the shared AudioManager
 * instance, so nothing plays while that manager has sound switched off.
 */
using UnityEngine;

public class AnimationPlaySound : MonoBehaviour
{
    public AudioClip sound00;
    public AudioClip sound01;
    public AudioClip sound02;

    public void PlaySound00()
    {
        AudioManager.Instance.PlaySound(sound00);
    }

    public void PlaySound01()
    {
        AudioManager.Instance.PlaySound(sound01);
    }

    public void PlaySound02()
    {
        AudioManager.Instance.PlaySound(sound02);
    }
}
