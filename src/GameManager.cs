/*
 * Switches the game between the menu and levels by fading one full-screen black overlay: LoadLevel
 * or ShowMainMenu fades it to opaque, and LeanTween's completion callback then runs OnHideComplete
 * or OnShowMenuHideComplete. Those callbacks swap the music, destroy the old level, empty the
 * inventory, swap the panels and fade the overlay back out. Progress, audio, language and rating
 * choices are kept in PlayerPrefs, with level states under keys such as LEVEL007_STATE. Dialogs
 * share the same overlay at 0.7 alpha and turn its raycast blocking on while shown. UpdateAudio
 * and the transition callbacks depend on the components and delegates that Start looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Art for one achievement. ShowMiniAchievementDialog finds an entry by name and copies its
    /// four sprites into the mini dialog's images.
    /// </summary>
    [Serializable]
    public struct AchievementData {
        public string name;
        public Sprite sprite00;
        public Sprite sprite01;
        public Sprite sprite02;
        public Sprite sprite03;
    }

    /// <summary>
    /// Set by the first Awake only. A second GameManager keeps running but is not reachable through
    /// Instance.
    /// </summary>
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Values stored under AUDIO_SOUND_STATE and AUDIO_MUSIC_STATE. UpdateAudio treats any value
    /// other than AUDIO_STATE_ON as off.
    /// </summary>
    public static int AUDIO_STATE_ON = 0;
    public static int AUDIO_STATE_OFF = 1;

    /// <summary>
    /// Ad type values passed straight to Appodeal: one at initialization, then separate ones shown
    /// at start, after a skip and on some level loads.
    /// </summary>
    private const int ADS_TO_INITIALIZE = 7;
    private const int AD_ON_START = 8;
    private const int AD_ON_SKIP = 2;
    private const int AD_ON_LEVEL = 1;

    public InventoryController inventoryController;

    public GameObject sceneHolder;
    /// <summary>
    /// The level instance now parented under sceneHolder, or null while the menu is shown. The
    /// prefab field below keeps the last prefab passed to LoadLevel so that RestartLevel can
    /// instantiate it again.
    /// </summary>
    private LevelController currentLevel;
    private GameObject currentLevelPrefab;

    /*Dialogs*/
    public GameObject                   pauseDialog;
    public GameObject                         helpDialog;
    public GameObject                       lastLevelDialog;
    public GameObject                       rateUsDialog;
    public GameObject  achivsNotificationIcon;
    /// <summary>
    /// The overlay that every transition and dialog fades. Its alpha is tweened to 0, 0.7 or 1, and
    /// the canvas group blocks raycasts whenever it covers the screen.
    /// </summary>
    public RectTransform           blackHoverRectTransform;
    public CanvasGroup               blackHoverCanvasGroup;

    /*Main screen interface elements*/
    public GameObject                           menu;
    public GameObject                      inventory;
    public Button                           buttonBack;

    /*Audio*/
    public AudioClip                       musicMenu;
    public AudioClip                       musicGame;
    public AudioClip                   fanfareSound;
    private AudioSource             musicAudioSource;
    private AudioManager                audioManager;
    /// <summary>
    /// Cached in Start and handed to setOnComplete by LoadLevel and ShowMainMenu.
    /// </summary>
    private Action                      onHideComplete;
    private Action                onShowMenuHideComplete;
    
    /*Language*/
    public Sprite             langIconRU;
    public Sprite             langIconEN;
    public Image              langIconImage;
    public Text    continueButtonText;
    public Text       levelsButtonText;
    public Text          exitButtonText;
    public Text   levelsDialogTitleText;
    
    public Text          pauseDialogTitleText;
    public Text         pauseDialogSoundsText;
    public Text          pauseDialogMusicText;
    public Text        pauseDialogContinueText;
    public Text           pauseDialogSkipText;
    public Text        pauseDialogRestartText;
    public Text           pauseDialogMenuText;

    public Text           helpDialogTitleText;
    public Text            helpDialogHintText;
    public Text        helpDialogContinueText;

    /*Notification*/
    public Animator    notificationAnimator;
    public Text         notificationMessage;

    /*Achievements*/
    public AchievementsManager       achievementsManager;
    public ParticleSystem             slapstickParticles;
    public Animator        miniAchivementDialogAnimator;
    public Image            miniAchivementDialogSprite00;
    public Image            miniAchivementDialogSprite01;
    public Image            miniAchivementDialogSprite02;
    public Image            miniAchivementDialogSprite03;
    public Text             miniAchivementDialogText;
    public AchievementData[]                achievements;

    /*Multilanguage labels*/
    private List<MultilangLabel> multilanguageLabels;

    /// <summary>
    /// Set by SkipLevel just before LoadLevel and read when the fade finishes, so the skip ad is
    /// shown instead of the per-level ad.
    /// </summary>
    private bool isLevelSkipped;

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        // Keeps the device screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start() {
        isLevelSkipped = false;

        string appKey = "YOUR_APPODEAL_APP_KEY";
        AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();
        AppodealAds.Unity.Api.Appodeal.initialize(appKey, ADS_TO_INITIALIZE);
        AppodealAds.Unity.Api.Appodeal.show(AD_ON_START);


        // Level 1 must always be playable. If its state is still closed, or missing (closed is the
        // default), it is opened and saved.
        if (PlayerPrefs.GetInt("LEVEL001_STATE", LevelButton.STATE_CLOSED).Equals(LevelButton.STATE_CLOSED)) {
            PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_OPENED);
            PlayerPrefs.Save();
        }

        onHideComplete = OnHideComplete;
        onShowMenuHideComplete = OnShowMenuHideComplete;
        audioManager = gameObject.GetComponent<AudioManager>();
        musicAudioSource = gameObject.GetComponent<AudioSource>();

        // Must stay after the two GetComponent calls above, because UpdateAudio uses both fields.
        UpdateAudio();

        var languageManager = SmartLocalization.LanguageManager.Instance;
        // The handler is attached before the saved language (en-US by default) is applied, so that
        // first change also fills in every text.
        languageManager.OnChangeLanguage += OnChangeLanguage;
        languageManager.ChangeLanguage(PlayerPrefs.GetString("lang", "en-US"));

        UpdateAchivesNotification();
    }

    /// <summary>
    /// Clearing the flag hides the badge. UpdateAchivesNotification shows it whenever the stored
    /// value is above zero.
    /// </summary>
    public void ReadAchivesChanges() {
        PlayerPrefs.SetInt("Achievements.HasBeenChanged", 0);
        PlayerPrefs.Save();
        UpdateAchivesNotification();
    }

    public void UpdateAchivesNotification() {
        if (PlayerPrefs.GetInt("Achievements.HasBeenChanged", 0) > 0) {
            achivsNotificationIcon.SetActive(true);
        } else {
            achivsNotificationIcon.SetActive(false);
        }
    }

    public void MyDebug() {
        ShowMiniAchievementDialog("Nautilus");
    }

    /// <summary>
    /// Plays the fanfare, dims the screen to 0.7 and blocks input. If no entry's name matches, the
    /// images keep the sprites from the previous call. The caption joins the localized
    /// congratulation with the key "Achievements.&lt;name&gt;.Name", for example
    /// "Achievements.Nautilus.Name".
    /// </summary>
    public void ShowMiniAchievementDialog(string achievementName) {
        AudioManager.Instance.PlaySound(fanfareSound);
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 0.7f, 0.25f);
        // The loop does not stop at the first match, so if two entries share a name, the later
        // one's sprites are shown.
        foreach (AchievementData achievement in achievements) {
            if (achievement.name.Equals(achievementName)) {
                miniAchivementDialogSprite00.sprite = achievement.sprite00;
                miniAchivementDialogSprite01.sprite = achievement.sprite01;
                miniAchivementDialogSprite02.sprite = achievement.sprite02;
                miniAchivementDialogSprite03.sprite = achievement.sprite03;
            }
        }

        miniAchivementDialogText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Achievement.Congratulations") + ": " + SmartLocalization.LanguageManager.Instance.GetTextValue("Achievements." + achievementName + ".Name");
        miniAchivementDialogAnimator.SetTrigger("Show");
        slapstickParticles.Clear();
        slapstickParticles.Play();
    }

    public void HideMiniAchievementDialog() {
        blackHoverCanvasGroup.blocksRaycasts = false;
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.25f);
        miniAchivementDialogAnimator.SetTrigger("Hide");
    }

    public void ShowNotification(string message) {
        notificationMessage.text = message;
        notificationAnimator.SetTrigger("Show");
    }

    /// <summary>
    /// Duplicate registrations are ignored, so each label is notified once per language change.
    /// </summary>
    public void RegisterMultilanguageLabel(MultilangLabel label) {
        if (multilanguageLabels == null) {
            multilanguageLabels = new List<MultilangLabel>();
        }
        if (!multilanguageLabels.Contains(label)) {
            multilanguageLabels.Add(label);
        }
    }

    /// <summary>
    /// Refreshes every fixed text, then the achievement controllers, then each registered label. A
    /// key used by several buttons, such as "Continue", is looked up once for each target.
    /// </summary>
    private void OnChangeLanguage(SmartLocalization.LanguageManager languageManager) {
        continueButtonText.text = languageManager.GetTextValue("Continue");
        levelsButtonText.text = languageManager.GetTextValue("Levels");
        exitButtonText.text = languageManager.GetTextValue("Exit");

        pauseDialogTitleText.text = languageManager.GetTextValue("Pause.Title");
        pauseDialogSoundsText.text = languageManager.GetTextValue("Pause.Sounds");
        pauseDialogMusicText.text = languageManager.GetTextValue("Pause.Music");
        pauseDialogContinueText.text = languageManager.GetTextValue("Continue");
        pauseDialogSkipText.text = languageManager.GetTextValue("Pause.Skip");
        pauseDialogRestartText.text = languageManager.GetTextValue("Pause.Restart");
        pauseDialogMenuText.text = languageManager.GetTextValue("Pause.Menu");

        helpDialogTitleText.text = languageManager.GetTextValue("Help.Title");
        helpDialogHintText.text = languageManager.GetTextValue("Help.Hint");
        helpDialogContinueText.text = languageManager.GetTextValue("Continue");

        achievementsManager.UpdateControllers();

        if (multilanguageLabels != null) {
            for (int i = 0; i < multilanguageLabels.Count; i++) {
                multilanguageLabels[i].OnLanguageChanged();
            }
        }

        if (SmartLocalization.LanguageManager.Instance.LoadedLanguage == "en-US") {
            langIconImage.sprite = langIconRU;
        } else {
            langIconImage.sprite = langIconEN;
        }
    }

    /// <summary>
    /// Toggles only between en-US and ru, and any loaded language other than en-US switches to
    /// en-US. The choice is saved under "lang" so that Start restores it.
    /// </summary>
    public void ChangeLanguage() {
        AudioManager.Instance.PlayTapSound();
        if (SmartLocalization.LanguageManager.Instance.LoadedLanguage == "en-US") {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("ru");
            PlayerPrefs.SetString("lang", "ru");
        } else {
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-US");
            PlayerPrefs.SetString("lang", "en-US");
        }

        PlayerPrefs.Save();
    }

    public LevelController GetCurrentLevel() {
        return currentLevel;
    }

    public InventoryController GetInventoryController() {
        return inventoryController;
    }

    /// <summary>
    /// Runs once the overlay is fully opaque after LoadLevel. The old level is destroyed and the
    /// inventory emptied before the new prefab is instantiated, so no items carry over between
    /// levels.
    /// </summary>
    private void OnHideComplete() {
        // Music restarts only when the clip changes, so moving from one level to the next keeps
        // the game track playing. A disabled source gets the new clip but stays silent.
        if (!musicAudioSource.clip.Equals(musicGame)) {
            musicAudioSource.clip = musicGame;

            if (musicAudioSource.enabled) {
                musicAudioSource.Play();
            }
        }

        if (currentLevel != null) {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        inventoryController.Cleanup();

        // Spawned at (0, 1, 0) with no rotation, then parented under sceneHolder.
        GameObject levelGameObject = (GameObject)Instantiate(currentLevelPrefab, Vector3.up, Quaternion.Euler(0f, 0f, 0f));
        currentLevel = levelGameObject.GetComponent<LevelController>();
        levelGameObject.transform.parent = sceneHolder.transform;

        // The id is zero-padded to three digits, so id 7 gives the localized "Level" text followed
        // by " 007".
        inventoryController.SetLevelName(String.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Inventory.Level") + " {0:D3}", currentLevel.GetID()));

        // A skip takes priority. Otherwise an ad plays on ids above 5 that are divisible by 4: 8,
        // 12, 16 and so on, but never 4.
        if (isLevelSkipped) {
            isLevelSkipped = false;
            AppodealAds.Unity.Api.Appodeal.show(AD_ON_SKIP);
	    } else if (currentLevel.id > 5 && currentLevel.id % 4 == 0) {
		AppodealAds.Unity.Api.Appodeal.show(AD_ON_LEVEL);
        }

        // When the fade-out finishes, the rate dialog opens if this level's id equals RateOnLevel.
        // That value starts at 24 and is changed by RateLater and RateTheGame.
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.5f).setOnComplete(() => { if (currentLevel.id == PlayerPrefs.GetInt("RateOnLevel", 24)) { ShowRateDialog(); } });
        blackHoverCanvasGroup.blocksRaycasts = false;

        if (menu.activeSelf) {
            menu.SetActive(false);
        }

        if (!inventory.activeSelf) {
            inventory.SetActive(true);
        }

        isLevelSkipped = false;
    }

    /// <summary>
    /// The menu counterpart of OnHideComplete: it switches to the menu track, removes the level,
    /// empties the inventory, fades back and shows the menu instead of the inventory.
    /// </summary>
    public void OnShowMenuHideComplete() {
        if (!musicAudioSource.clip.Equals(musicMenu)) {
            musicAudioSource.clip = musicMenu;

            if (musicAudioSource.enabled) {
                musicAudioSource.Play();
            }
        }

        if (currentLevel != null) {
            Destroy(currentLevel.gameObject);
            currentLevel = null;
        }

        inventoryController.Cleanup();

        LeanTween.alpha(blackHoverRectTransform, 0f, 0.5f);
        blackHoverCanvasGroup.blocksRaycasts = false;

        if (!menu.activeSelf) {
            menu.SetActive(true);
        }

        if (inventory.activeSelf) {
            inventory.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the current level completed and opens the level its nextLevel prefab points to, but
    /// only if that level is still closed. Keys use the three-digit id, for example LEVEL012_STATE.
    /// </summary>
    public void CompleteLevel() {
        PlayerPrefs.SetInt(String.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().GetID()), LevelButton.STATE_COMPLETED);
        if (PlayerPrefs.GetInt(String.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().nextLevel.GetComponent<LevelController>().GetID())) == LevelButton.STATE_CLOSED) {
            PlayerPrefs.SetInt(String.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().nextLevel.GetComponent<LevelController>().GetID()), LevelButton.STATE_OPENED);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The same unlock as CompleteLevel, but the current level is not marked completed. SkipLevel
    /// uses this, so a skipped level stays unfinished.
    /// </summary>
    public void OpenLevel() {
        if (PlayerPrefs.GetInt(String.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().nextLevel.GetComponent<LevelController>().GetID())) == LevelButton.STATE_CLOSED) {
            PlayerPrefs.SetInt(String.Format("LEVEL{0:D3}_STATE", GetCurrentLevel().nextLevel.GetComponent<LevelController>().GetID()), LevelButton.STATE_OPENED);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so level buttons that are currently
    /// hidden are not refreshed.
    /// </summary>
    public void UpdateLevelButtons() {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("LevelButton");
        foreach (GameObject button in buttons) {
            button.GetComponent<LevelButton>().ReadState();
            button.GetComponent<LevelButton>().UpdateButtonView();
        }
    }

    /// <summary>
    /// Stores the prefab, blocks input and fades the overlay to opaque over 0.5 s. The level swap
    /// itself happens in OnHideComplete.
    /// </summary>
    public void LoadLevel(GameObject levelPrefab) {
        currentLevelPrefab = levelPrefab;
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 1f, 0.5f).setOnComplete(onHideComplete);
    }

    /// <summary>
    /// Picks the highest of ids 0–99 whose saved state is above closed. If that prefab cannot be
    /// loaded, the last-level dialog is shown instead.
    /// </summary>
    public void ContinueGame() {
        AudioManager.Instance.PlayTapSound();
        // Stays 0 when no stored state is above closed, so the lookup below then asks for
        // Levels/Level000.
        int currentLevelID = 0;
        for (int i = 0; i < 100; i++) {
            if (PlayerPrefs.GetInt(String.Format("LEVEL{0:D3}_STATE", i)) > LevelButton.STATE_CLOSED) {
                currentLevelID = i;
            }
        }
        // For example, if the highest open id is 12, this loads Levels/Level012 from Resources.
        UnityEngine.Object levelPrefab = Resources.Load(String.Format("Levels/Level{0:D3}", currentLevelID));
        if (levelPrefab != null) {
            LoadLevel((GameObject)levelPrefab);
        } else {
            ShowLastDialog();
        }
    }

    /// <summary>
    /// Does nothing until some level has been loaded.
    /// </summary>
    public void RestartLevel() {
        AudioManager.Instance.PlayTapSound();
        if (currentLevelPrefab != null) {
            LoadLevel(currentLevelPrefab);
        }
    }

    /// <summary>
    /// When there is a next level, the skip flag is set and that level is unlocked before it loads.
    /// On the last level, the last-level dialog opens instead.
    /// </summary>
    public void SkipLevel() {
        AudioManager.Instance.PlayTapSound();
        if (GetCurrentLevel().nextLevel != null) {
            isLevelSkipped = true;
            OpenLevel();
            LoadLevel(GetCurrentLevel().nextLevel);
        } else {
            ShowLastDialog();
        }
    }

    /// <summary>
    /// The same fade to opaque as LoadLevel, but it finishes in OnShowMenuHideComplete.
    /// </summary>
    public void ShowMainMenu() {
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 1f, 0.5f).setOnComplete(onShowMenuHideComplete);
    }

    /// <summary>
    /// Every dialog show/hide pair follows this pattern: a tap sound, the overlay tweened to 0.7 or
    /// to 0 over 0.25 s with raycast blocking on or off, and a Show or Hide animator trigger.
    /// </summary>
    public void ShowPauseDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 0.7f, 0.25f);
        pauseDialog.GetComponent<Animator>().SetTrigger("Show");
    }

    public void HidePauseDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = false;
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.25f);
        pauseDialog.GetComponent<Animator>().SetTrigger("Hide");
    }

    public void ShowHelpDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 0.7f, 0.25f);
        helpDialog.GetComponent<Animator>().SetTrigger("Show");
    }

    public void HideHelpDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = false;
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.25f);
        helpDialog.GetComponent<Animator>().SetTrigger("Hide");
    }

    public void ShowRateDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 0.7f, 0.25f);
        rateUsDialog.GetComponent<Animator>().SetTrigger("Show");
    }

    public void HideRateDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = false;
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.25f);
        rateUsDialog.GetComponent<Animator>().SetTrigger("Hide");
    }

    public void RateTheGame() {
        // Moves the prompt to 999, so from now on it appears only on a level whose id is 999.
        PlayerPrefs.SetInt("RateOnLevel", 999);
        PlayerPrefs.Save();
        Application.OpenURL("market://details?id=com.belvero.lost_doors");
    }

    public void OpenVK() {
        Application.OpenURL("https://vk.com/proteygames");
    }

    public void OpenFB() {
        Application.OpenURL("https://www.facebook.com/proteygames");
    }

    /// <summary>
    /// Postpones the prompt by ten levels. For example, the default 24 becomes 34, and a second
    /// call makes it 44.
    /// </summary>
    public void RateLater() {
        PlayerPrefs.SetInt("RateOnLevel", PlayerPrefs.GetInt("RateOnLevel", 24) + 10);
        PlayerPrefs.Save();
    }

    public void ShowLastDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = true;
        LeanTween.alpha(blackHoverRectTransform, 0.7f, 0.25f);
        lastLevelDialog.GetComponent<Animator>().SetTrigger("Show");
    }

    public void HideLastDialog() {
        AudioManager.Instance.PlayTapSound();
        blackHoverCanvasGroup.blocksRaycasts = false;
        LeanTween.alpha(blackHoverRectTransform, 0f, 0.25f);
        lastLevelDialog.GetComponent<Animator>().SetTrigger("Hide");
    }

    /// <summary>
    /// Only stores the value. UpdateAudio must be called before it takes effect.
    /// </summary>
    public void SetSound(int state) {
        PlayerPrefs.SetInt("AUDIO_SOUND_STATE", state);
        PlayerPrefs.Save();
    }

    public void SetMusic(int state) {
        PlayerPrefs.SetInt("AUDIO_MUSIC_STATE", state);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Sound is switched through AudioManager, while music is muted on its source, so the track
    /// keeps playing silently.
    /// </summary>
    public void UpdateAudio() {
        if (PlayerPrefs.GetInt("AUDIO_SOUND_STATE", AUDIO_STATE_ON).Equals(AUDIO_STATE_ON)) {
            audioManager.SetSoundEnabled(true);
        } else {
            audioManager.SetSoundEnabled(false);
        }

        if (PlayerPrefs.GetInt("AUDIO_MUSIC_STATE", AUDIO_STATE_ON).Equals(AUDIO_STATE_ON)) {
            musicAudioSource.mute = false;
        } else {
            musicAudioSource.mute = true;
        }

    }

}
