using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds a password one color string at a time and compares it with validPassword, opening the
/// room on a match. Clicking this object shows the combination through its animator.
/// </summary>
public class Level030Controller : MonoBehaviour, IPointerClickHandler
{
    public string validPassword;
    private string currentPassword;
    public Animator combinationAnimator;

    private AudioManager audioManager;
    public AudioClip errorSound;
    public AudioClip successSound;

    public LevelController controller;

    private void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        currentPassword = string.Empty;
    }

    public void EnterPasswordCharacter(string character)
    {
        // Once the room is open, all further input is ignored.
        if (!controller.isRoomOpened())
        {
            currentPassword += character;

            // Example: with a three-character validPassword and one-character colors, the third
            // press completes the entry and it is judged here.
            if (currentPassword.Length == validPassword.Length)
            {
                if (currentPassword.Equals(validPassword))
                {
                    audioManager.PlaySound(successSound);
                    controller.OpenRoom();
                }
                else
                {
                    currentPassword = string.Empty;
                    audioManager.PlaySound(errorSound);
                }
            }
            else if (validPassword.Substring(0, currentPassword.Length).Equals(currentPassword) == false)
            {
                currentPassword = string.Empty;
                audioManager.PlaySound(errorSound);
            }
        }
    }

    #region interface IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        combinationAnimator.SetTrigger("Show");
    }

    #endregion
}
