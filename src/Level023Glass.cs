/*
 * Breaks the glass on the fourth click. The first three clicks each shake it with an elastic
 * tween, and clicks are ignored while a shake is still running. The next click fades the glass
 * out, fades the broken glass in and turns off the collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Level023Glass : MonoBehaviour, IPointerClickHandler {

    public GameObject brokenGlass;
    public GameObject glass;
    /// <summary>
    /// Starts at 0; the shake branch runs while hits is 0, 1 or 2, so the break happens on the
    /// fourth accepted click.
    /// </summary>
    private int hits;
    /// <summary>
    /// Set on each accepted click and cleared only when the shake tween completes, so clicks during
    /// a shake are dropped.
    /// </summary>
    private bool locked;
    private bool broken;

    private System.Action onGlassShaked;

    public AudioClip hitSound;
    public AudioClip breakSound;
    private AudioManager audioManager;

    // Use this for initialization
    void Start() {
        locked = false;
        broken = false;

        onGlassShaked = OnGlassShakingDone;

        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    private void OnGlassShakingDone() {
        locked = false;
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (!broken && !locked) {
            locked = true;
            if (hits <= 2) {
                audioManager.PlaySound(hitSound);
                hits++;
                glass.transform.localPosition = new Vector3(0.05f, 0, 0);
                LeanTween.moveLocalX(glass, 0, 1f).setEase(LeanTweenType.easeOutElastic).setOnComplete(onGlassShaked);
            } else {
                audioManager.PlaySound(breakSound);
                LeanTween.alpha(glass, 0, 1);
                brokenGlass.SetActive(true);
                LeanTween.alpha(brokenGlass, 1, 1);
                // Locked stays true after breaking, and together with broken and the disabled
                // collider this blocks every later click.
                broken = true;
                gameObject.GetComponent<Collider2D>().enabled = false;
            }
        }
    }
}
