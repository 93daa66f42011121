/*
 * Breaks one of two chains. Each hit method fades its chain out over half a second, shows its
 * effect, reports one chain removed to the bridge and plays the hit sound. The bridge lowers after
 * two such reports.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level038Bowl : MonoBehaviour
{
    public GameObject rightChain;
    public GameObject rightEffect;
    public GameObject leftChain;
    public GameObject leftEffect;

    public Level038Bridge bridgeController;
    
    public AudioClip hitSound;

    public void HitRight()
    {
        LeanTween.alpha(rightChain, 0, 0.5f);
        rightEffect.SetActive(true);
        
        bridgeController.RemoveChain();
        
        AudioManager.Instance.PlaySound(hitSound);
    }

    public void HitLeft()
    {
        LeanTween.alpha(leftChain, 0f, 0.5f);
        leftEffect.SetActive(true);
        
        bridgeController.RemoveChain();
        
        AudioManager.Instance.PlaySound(hitSound);
    }
}
