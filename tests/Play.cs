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

    public static MainScene Scene { get { return scene ?? (scene = Build()); } }
    public static GameManager GM { get { return Scene.gameManager; } }

    private static MainScene Build()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "escape-room-tests-" + System.Environment.ProcessId + ".prefs");
        Host.Echo = false;
        return MainScene.Build();
    }

    /// <summary>Back to the menu with nothing saved and no records: the start of each test.</summary>
    public static MainScene Fresh()
    {
        MainScene s = Scene;
        if (GM.GetCurrentLevel() != null) GM.ShowMainMenu();
        Host.Run(1.1f);
        DG.Tweening.DOTween.Clear(true);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_OPENED);
        s.camera.GetComponent<UnityEngine.EventSystems.Physics2DRaycaster>().eventMask = MainScene.PointerLayers;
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

    public static void Type(string code)
    {
        foreach (char c in code) Host.Tap(Scene.keyboard.transform.Find("Key" + c).gameObject);
    }

    public static void Frames(int count) { for (int i = 0; i < count; i++) Host.Step(); }

    public static void Pick(Entity item)
    {
        Host.Step();
        Host.Tap(item.gameObject);
        Host.Run(1f);
    }

    public static Cell CellOf(Entity item) { return Scene.inventory.cells.FirstOrDefault(c => !c.isEmpty() && c.GetEntity() == item); }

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

/// <summary>Builds a level's objects as its prefab would join them.</summary>
public static class Build
{
    /// <summary>A level prefab with a next level (CompleteLevel reads it) and, if given, its help.</summary>
    public static LevelController Level(int id, System.Type help = null)
    {
        return MainScene.NewLevel(id, MainScene.NewLevel(id + 1, null, null).gameObject, help);
    }

    public static T Add<T>(Component parent, string name) where T : Component
    {
        return MainScene.LevelObj(name, parent.gameObject, typeof(T)).GetComponent<T>();
    }

    public static GameObject Add(Component parent, string name) { return MainScene.LevelObj(name, parent.gameObject); }

    public static T Help<T>(LevelController level) where T : HelpBehaviour { return MainScene.HelpOf<T>(level); }

    /// <summary>The loaded level's copy of a part of its prefab.</summary>
    public static T In<T>(LevelController level, T part) where T : Component
    {
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        for (Transform t = part.transform; t.parent != null; t = t.parent) names.Insert(0, t.name);
        return names.Count == 0 ? level.GetComponent<T>() : Play.Find<T>(level, string.Join("/", names));
    }

    public static bool Completed(int id) { return PlayerPrefs.GetInt(string.Format("LEVEL{0:D3}_STATE", id)) == LevelButton.STATE_COMPLETED; }
}

/// <summary>Each test starts from the menu with nothing saved, and fails if the engine logged an exception.</summary>
public abstract class GameTest : System.IDisposable
{
    protected readonly MainScene scene = Play.Fresh();

    public void Dispose() { Assert.Empty(Host.Errors); }
}
