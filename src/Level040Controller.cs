/*
 * Judges the light puzzle. CheckPuzzle unlocks the buttons and returns as soon as one is off. When
 * all are on, it turns off every button's collider, plays the success sound and opens the room,
 * and the buttons stay locked.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level040Controller : MonoBehaviour
{
    public LevelController controller;
    public Level040Button[] buttons;
    
    public AudioClip successSound;

    public void CheckPuzzle()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].IsActivated())
            {
                Unlock();
                return;
            }
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Collider2D>().enabled = false;
        }
        
        AudioManager.Instance.PlaySound(successSound);
        controller.OpenRoom();
    }

    /// <summary>
    /// Lock and Unlock set the enabled flag of each button component.
    /// </summary>
    public void Lock()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = false;
        }
    }
    
    public void Unlock()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].enabled = true;
        }
    }
}
