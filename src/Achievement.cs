/*
 * A collectible achievement part. It hides itself at start if it was already picked. When clicked,
 * it plays a sound, grows and fades away, and records the pick in PlayerPrefs. It then opens the
 * achievement dialog once four parts are counted, or otherwise shows a "part N of 4" notification.
 */
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.EventSystems;

public class Achievement : MonoBehaviour, IPointerClickHandler
{
    public string achievementName;
    public string partPosition;
    private LanguageManager languageManager;

    // Use this for initialization
    void Start()
    {
        // The picked flag is keyed by achievement name and part position, so each part can be
        // picked only once across sessions. languageManager is set only for parts that stay
        // active, and only those parts can be clicked.
        if (PlayerPrefs.GetInt("Achievements." + achievementName + "." + partPosition + ".Picked", 0) != 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            languageManager = LanguageManager.Instance;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioManager.Instance.PlayAchievementSound();

        // Turning off the collider stops further clicks during the one-second tween, so a part is
        // counted only once.
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.transform.DOScale(3, 1);
        gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1);

        int partsCollected = PlayerPrefs.GetInt("Achievements." + achievementName + ".PartsCollected") + 1;

        PlayerPrefs.SetInt("Achievements." + achievementName + ".PartsCollected", partsCollected);
        PlayerPrefs.SetInt("Achievements." + achievementName + "." + partPosition + ".Picked", 1);
        PlayerPrefs.SetInt("Achievements.HasBeenChanged", 1);
        PlayerPrefs.Save();

        GameManager.Instance.UpdateAchivesNotification();

        // Example: with two parts already stored, partsCollected becomes 3 and the notification
        // reads part 3 of 4. The fourth pick opens the dialog instead.
        if (partsCollected >= 4)
        {
            GameManager.Instance.ShowMiniAchievementDialog(achievementName);
        }
        else
        {
            GameManager.Instance.ShowNotification(languageManager.GetTextValue("Notification.Message") + ": " + languageManager.GetTextValue("Achievements." + achievementName + ".Name") + "\n" + languageManager.GetTextValue("Notification.Part") + " " + partsCollected + " " + languageManager.GetTextValue("Notification.Of") + " 4");
        }
    }
}
