using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The shared main scene (built once: the game's singletons keep their first instance) and the moves
/// a player makes, through the engine stand-in's input and frame calls.
/// </summary>
public static class Play
{
    private static MainScene scene;

    public static MainScene S { get { return scene ?? (scene = Build()); } }
    public static GameManager GM { get { return S.gameManager; } }

    private static MainScene Build()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "escape-room-tests-" + System.Environment.ProcessId + ".prefs");
        Host.Echo = false;
        return MainScene.Build();
    }

    /// <summary>Back to the menu with nothing saved and no records: the start of each test.</summary>
    public static MainScene Fresh()
    {
        MainScene s = S;
        if (GM.GetCurrentLevel() != null) GM.ShowMainMenu();
        Host.Run(1.1f);
        DG.Tweening.DOTween.Clear(true);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_OPENED);
        s.camera.GetComponent<UnityEngine.EventSystems.Physics2DRaycaster>().eventMask = 0b100100001;
        s.audioManager.SetSoundEnabled(true);
        if (SmartLocalization.LanguageManager.Instance.LoadedLanguage != "en-US") SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-US");
        foreach (Animator a in new[] { GM.pauseDialog, GM.helpDialog, GM.lastLevelDialog, GM.rateUsDialog, s.keyboard }
            .Select(g => g.GetComponent<Animator>()).Concat(new[] { GM.miniAchivementDialogAnimator, GM.notificationAnimator }))
            a.triggers.Clear();
        Host.Played.Clear();
        Host.Errors.Clear();
        Host.OpenedUrls.Clear();
        AppodealAds.Unity.Api.Appodeal.Requests.Clear();
        return s;
    }

    public static LevelController Load(GameObject prefab)
    {
        GM.LoadLevel(prefab);
        Host.Run(1.1f);
        return GM.GetCurrentLevel();
    }

    /// <summary>Loads a level built like a prefab: its root wakes after its fields are set.</summary>
    public static LevelController Load(LevelController prefab) { return Load(prefab.gameObject); }

    public static GameObject Find(Component level, string path)
    {
        Transform t = level.transform;
        foreach (string part in path.Split('/')) t = t.Find(part);
        return t.gameObject;
    }

    public static T Find<T>(Component level, string path) { return Find(level, path).GetComponent<T>(); }

    public static void Tap(GameObject target) { Host.Tap(target); }

    public static void Pick(Entity item)
    {
        Host.Tap(item.gameObject);
        Host.Run(1f);
    }

    public static Cell CellOf(Entity item) { return S.inventory.cells.FirstOrDefault(c => c.GetEntity() == item); }

    public static void Select(Entity item)
    {
        Cell cell = CellOf(item);
        if (!cell.GetToggle().isOn) Host.Tap(cell.gameObject);
    }

    public static void UseOn(Entity item, GameObject target)
    {
        Select(item);
        Host.Tap(target);
    }

    public static bool Has(Entity item) { return CellOf(item) != null; }

    public static bool Opened(LevelController level) { return level.roomAnimator.triggers.Contains("OpenDoors"); }

    public static bool Triggered(Component animated, string trigger)
    {
        return animated.GetComponent<Animator>().triggers.Contains(trigger);
    }

    public static bool Played(AudioClip clip) { return Host.Played.Contains(clip); }
}
