/*
 * Checks a password typed one entry at a time. Each entry is appended to the input. A wrong input
 * clears it and plays the error sound, and a full match sets complete and opens the room. For
 * example, with "1234" as the password, the input "13" fails against the prefix "12" and is
 * cleared at once.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class Level044Controller : MonoBehaviour
{
    public string validPassword;
    private string currentPassword;
    private bool complete;

    public AudioClip errorSound;
    public AudioClip successSound;

    public static Level044Controller Instance { get; private set; }

    /// <summary>
    /// Only the first instance to wake becomes Instance.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void Start()
    {
        complete = false;
    }

    public void EnterCharacter(string character)
    {
        if (!complete)
        {
            // currentPassword starts as null, and appending to null gives just the new text.
            currentPassword += character;

            // Once the input reaches the password's length it is judged whole. Before that, only a
            // prefix of the same length is compared.
            if (currentPassword.Length >= validPassword.Length)
            {
                if (currentPassword.Equals(validPassword))
                {
                    OnSuccess();
                }
                else
                {
                    OnError();
                }
            }
            else if (!validPassword.Substring(0, currentPassword.Length).Equals(currentPassword))
            {
                OnError();
            }
        }
    }

    private void OnSuccess()
    {
        complete = true;
        gameObject.GetComponent<LevelController>().OpenRoom();
        
        AudioManager.Instance.PlaySound(successSound);
    }

    private void OnError()
    {
        currentPassword = string.Empty;
        
        AudioManager.Instance.PlaySound(errorSound);
    }
}
