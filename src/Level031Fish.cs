/*
 * Swaps the professor for his shocked version and reveals the keys. After a one-second delay, the
 * shocked professor slides to local x -3.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level031Fish : MonoBehaviour
{

    public GameObject professor;
    public GameObject professorShock;
    public GameObject keys;

    public void ShockProfessor()
    {
        professor.SetActive(false);
        professorShock.SetActive(true);

        keys.SetActive(true);

        LeanTween.moveLocalX(professorShock, -3f, 1f).setDelay(1f).setEase(LeanTweenType.easeInOutExpo);
    }
}
