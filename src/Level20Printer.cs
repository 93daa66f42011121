/*
 * The printer works in two clicks. Using the required item reveals the paper. A later click, once
 * the password screen is active and at least half visible, flashes the light, slides the paper out
 * and disables the printer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level20Printer : MonoBehaviour, IPointerClickHandler
{
    public Entity requiredEntity;
    public GameObject paperWithNumber, screenPassword, light;
    GameManager gameManager;
    public AudioClip windSound, printSound;
    private new AudioManager audioManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = gameManager.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(requiredEntity))
        {
            paperWithNumber.SetActive(true);
            LeanTween.alpha(paperWithNumber, 1f, 0.3f);
            cell.Clean();
            audioManager.PlaySound(windSound);
        } else if (paperWithNumber.activeSelf && screenPassword.activeSelf)
        {
            // An alpha of 0.5 or more means the screen has faded in at least halfway; a click at
            // alpha 0.3 does nothing.
            if (screenPassword.GetComponent<SpriteRenderer>().color.a >= 0.5f)
            {
                LeanTween.alpha(light, 1f, 0.3f);
                LeanTween.alpha(light, 0, 0.3f).setDelay(1.1f);
                LeanTween.moveLocalY(paperWithNumber, -0.186f, 1f).setEase(LeanTweenType.easeInExpo);
                audioManager.PlaySound(printSound);
                // Disabling stops further click events, so printing happens only once.
                this.enabled = false;
            }
        }
    }
}
