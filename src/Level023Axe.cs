/*
 * When OnCeilHit is called, fades in the opened ceiling over one second and triggers the turret's
 * Show animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level023Axe : MonoBehaviour {

    public GameObject openedCeil;
    public GameObject turel;

    public void OnCeilHit() {
        openedCeil.SetActive(true);
        LeanTween.alpha(openedCeil, 1, 1f);
        turel.GetComponent<Animator>().SetTrigger("Show");
    }
}
