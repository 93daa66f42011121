/*
 * Counts the chains still holding the bridge, starting from 2. When RemoveChain brings the count
 * to zero, it triggers "MoveDown". The other methods play sounds or open the room through the
 * level controller.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level038Bridge : MonoBehaviour
{
    public LevelController controller;
    private int chainsLeft;

    public AudioClip creakSound;
    public AudioClip hitSound;

    private void Start()
    {
        chainsLeft = 2;
    }

    public void PlayCreakSound()
    {
        AudioManager.Instance.PlaySound(creakSound);
    }
    
    public void PlayHitSound()
    {
        AudioManager.Instance.PlaySound(hitSound);
    }

    public void OpenRoom()
    {
        controller.OpenRoom();
    }
    
    public void RemoveChain()
    {
        chainsLeft--;

        // The test is for exactly zero, so the trigger fires once and further calls only push the
        // count below zero.
        if (chainsLeft == 0)
        {
            gameObject.GetComponent<Animator>().SetTrigger("MoveDown");
        }
    }
}
