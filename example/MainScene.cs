/*
 * Builds the game's main scene and the prefabs it loads by path in code, assigning by hand every
 * reference the game's scripts read. Build makes an inactive root and registers the level prefabs
 * and other assets with Host.Assets. It then hangs the camera, the game manager and a UI canvas
 * under that root, with the menus, inventory, dialogs, overlay, keypad and hint pointer. Only then
 * does it activate the root and run one Host.Step. The public fields keep handles to the pieces a
 * caller drives or checks afterwards, and NewLevel with HelpOf gives each level prefab the same
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the game's main scene (and the assets it loads) as the scene file
/// would hold it, with every field that the game's scripts read wired, then wakes it. The example and
/// the tests both use it.
/// </summary>
public class MainScene
{
    /// <summary>
    /// These are layer numbers given to GameObject.layer: LevelObj puts every level object on
    /// LevelLayer, and Build puts the canvas on UiLayer. They are also bit positions in
    /// PointerLayers: 1 &lt;&lt; 0 is 1, 1 &lt;&lt; 5 is 32 and 1 &lt;&lt; 8 is 256, so the mask is
    /// 289. Changing either constant moves its bit in the mask too.
    /// </summary>
    public const int LevelLayer = 8;
    public const int UiLayer = 5;
    /// <summary>The layers whose objects get pointer events: Default (0), the UI's and the level's.</summary>
    public const int PointerLayers = 1 << 0 | 1 << UiLayer | 1 << LevelLayer;

    /// <summary>
    /// Build fills these handles so a caller can drive or inspect the scene afterwards; root is the
    /// top object that every object of the scene hangs under.
    /// </summary>
    public GameObject root, camera, gameManagerObject, keyboard, overlay;
    public GameManager gameManager;
    public AudioManager audioManager;
    public AudioSource music;
    public MainMenuController menuController;
    public InventoryController inventory;
    public Switcher soundSwitcher, musicSwitcher;
    public LevelButton[] levelButtons;
    public AchievementController nautilusController;
    public Help help;
    public MultilangLabel levelsTitleLabel;
    /// <summary>
    /// RegisterAssets sets these, and Build calls it before it makes the level buttons. The buttons
    /// copy these two fields when they are made, so the fields must already be filled.
    /// </summary>
    public GameObject level1Prefab, level2Prefab;

    /// <summary>Creates an object under a parent, then adds the components, so nothing wakes early.</summary>
    public static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        // A RectTransform has to be given to the constructor so the object is built with it in
        // place of a plain Transform. The IndexOf test passes it there only when the caller asked
        // for one; otherwise the object starts with no extra components.
        GameObject go = new GameObject(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new[] { typeof(RectTransform) } : new Type[0]);
        // Passing false keeps the new object's local position, rotation and scale as they are
        // rather than adjusting them to hold a world placement, so a child made here starts at its
        // parent's origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // The parent is set before any component is added, so under Build's inactive root the
        // components join an inactive hierarchy. RectTransform is skipped here because the
        // constructor already made it.
        foreach (Type t in components) if (t != typeof(RectTransform)) go.AddComponent(t);
        return go;
    }

    /// <summary>A level object: on the level layer, with a sprite and an enabled collider.</summary>
    public static GameObject LevelObj(string name, GameObject parent, params Type[] components)
    {
        // The sprite renderer and box collider come first and the caller's components after them,
        // in the order given, so the caller's components land on an object that already has both.
        GameObject go = Obj(name, parent, typeof(SpriteRenderer), typeof(BoxCollider2D));
        // LevelLayer is one of the bits in PointerLayers, which Build sets as the camera
        // raycaster's event mask, so taps and drags can reach these colliders.
        go.layer = LevelLayer;
        // Each level object gets its own sprite named after the object; the elevator's sprite, for
        // example, is named Elevator.
        go.GetComponent<SpriteRenderer>().sprite = new Sprite(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Makes a UI text child: a RectTransform object with a Text, returned as its Text component.
    /// </summary>
    private static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
    }

    /// <summary>
    /// Dialogs are RectTransform objects with an Animator; callers take .gameObject where they need
    /// the object rather than the Animator.
    /// </summary>
    private static Animator Dialog(string name, GameObject parent)
    {
        return Obj(name, parent, typeof(RectTransform), typeof(Animator)).GetComponent<Animator>();
    }

    /// <summary>
    /// The order of steps matters. The root is made inactive first, and assets are registered
    /// before anything reads the level prefabs. Every object and reference is set up next. Only at
    /// the end is the root activated and one frame stepped, so the returned scene has already run a
    /// frame.
    /// </summary>
    public static MainScene Build()
    {
        MainScene s = new MainScene();
        s.root = new GameObject("Scene");
        // The root stays inactive while the rest is assembled, so no component starts on a
        // half-wired scene; it is turned on just before the final Host.Step.
        s.root.SetActive(false);
        // This must come before the level buttons are built: RegisterAssets fills level1Prefab and
        // level2Prefab, which are still null until then.
        s.RegisterAssets();

        s.camera = Obj("Main Camera", s.root, typeof(Camera), typeof(Physics2DRaycaster), typeof(StretchCamera));
        // MainCamera is the standard tag that Unity's Camera.main looks up.
        s.camera.tag = "MainCamera";
        s.camera.transform.position = new Vector3(0, 0, -10);
        // With this mask the camera's 2D raycaster only hits colliders on the Default, UI or level
        // layers (mask 289).
        s.camera.GetComponent<Physics2DRaycaster>().eventMask = PointerLayers;

        GameObject canvas = Obj("Canvas", s.root, typeof(RectTransform));
        // Only the canvas itself is put on the UI layer. Objects that Obj makes under it keep the
        // default layer 0, which PointerLayers also includes.
        canvas.layer = UiLayer;

        // The game manager, the audio manager and the music source share one object; the
        // AudioSource on it is the one kept in music.
        s.gameManagerObject = Obj("GameManager", s.root, typeof(GameManager), typeof(AudioManager), typeof(AudioSource));
        GameManager gm = s.gameManager = s.gameManagerObject.GetComponent<GameManager>();
        s.audioManager = s.gameManagerObject.GetComponent<AudioManager>();
        s.audioManager.tapSound = new AudioClip("Tap");
        s.audioManager.achievementSound = new AudioClip("Achievement");
        s.music = s.gameManagerObject.GetComponent<AudioSource>();
        // One clip is assigned to both gm.musicMenu and the AudioSource, so the music source holds
        // the menu music from the start.
        gm.musicMenu = s.music.clip = new AudioClip("MusicMenu", 60f);
        gm.musicGame = new AudioClip("MusicGame", 60f);
        gm.fanfareSound = new AudioClip("Fanfare");
        // This is an empty holder under the root; Build adds nothing to it.
        gm.sceneHolder = Obj("SceneHolder", s.root);

        // Menu: main, levels and achievements panels.
        gm.menu = Obj("Menu", canvas, typeof(RectTransform), typeof(MainMenuController));
        s.menuController = gm.menu.GetComponent<MainMenuController>();
        GameObject mainPanel = Obj("MainPanel", gm.menu, typeof(RectTransform), typeof(CanvasGroup));
        gm.continueButtonText = Label("ContinueText", mainPanel);
        gm.levelsButtonText = Label("LevelsText", mainPanel);
        gm.exitButtonText = Label("ExitText", mainPanel);
        GameObject levelsPanel = Obj("LevelsPanel", gm.menu, typeof(RectTransform), typeof(CanvasGroup));
        // Only the main panel starts active; the levels and achievements panels are made inactive.
        levelsPanel.SetActive(false);
        gm.levelsDialogTitleText = Label("LevelsTitle", levelsPanel);
        s.levelsTitleLabel = gm.levelsDialogTitleText.gameObject.AddComponent<MultilangLabel>();
        // The MultilangLabel on the levels title is given the key Levels; the label's text itself
        // is not assigned here.
        s.levelsTitleLabel.translationKey = "Levels";
        // Three buttons are made from two prefabs. The third slot is null, so the last button gets
        // no level prefab.
        GameObject[] prefabs = { s.level1Prefab, s.level2Prefab, null };
        s.levelButtons = new LevelButton[prefabs.Length];
        for (int i = 0; i < prefabs.Length; i++)
        {
            // Names use three digits of the 1-based index: i = 0 gives LevelButton001 and i = 2
            // gives LevelButton003.
            GameObject b = Obj(string.Format("LevelButton{0:D3}", i + 1), levelsPanel, typeof(RectTransform), typeof(Image), typeof(LevelButton));
            b.tag = "LevelButton";
            LevelButton lb = s.levelButtons[i] = b.GetComponent<LevelButton>();
            // Ids run 1, 2, 3; the first two match the ids NewLevel gives the two level prefabs
            // the buttons hold.
            lb.id = i + 1;
            lb.levelPrefab = prefabs[i];
            lb.label = Label("Label", b);
            lb.bigLock = Obj("BigLock", b, typeof(RectTransform), typeof(Image));
            // Each button has its own label and two lock images; Program reads which of these are
            // active to print a button's state.
            lb.smallLock = Obj("SmallLock", b, typeof(RectTransform), typeof(Image));
        }
        GameObject achievementsPanel = Obj("AchievementsPanel", gm.menu, typeof(RectTransform), typeof(CanvasGroup), typeof(AchievementsManager));
        achievementsPanel.SetActive(false);
        s.nautilusController = Obj("Nautilus", achievementsPanel, typeof(RectTransform), typeof(AchievementController)).GetComponent<AchievementController>();
        AchievementController ac = s.nautilusController;
        // This name is the same as the name of the only AchievementData entry set on
        // gm.achievements further down.
        ac.achievementName = "Nautilus";
        ac.maskMaterial = new Material("Mask");
        ac.defaultMaterial = new Material("Default");
        ac.achIcon00 = Obj("Icon00", ac.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        ac.achIcon01 = Obj("Icon01", ac.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        ac.achIcon02 = Obj("Icon02", ac.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        ac.achIcon03 = Obj("Icon03", ac.gameObject, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        ac.achDescription = Label("Description", ac.gameObject);
        gm.achievementsManager = achievementsPanel.GetComponent<AchievementsManager>();
        // The array holds one controller only, so the achievements manager gets just the Nautilus
        // entry.
        gm.achievementsManager.controllers = new[] { ac };
        s.menuController.mainGroup = mainPanel.GetComponent<CanvasGroup>();
        s.menuController.levelsGroup = levelsPanel.GetComponent<CanvasGroup>();
        s.menuController.achievementsGroup = achievementsPanel.GetComponent<CanvasGroup>();
        // The same Button is stored on both the game manager and the menu controller, and it
        // starts not interactable.
        gm.buttonBack = s.menuController.buttonBack = Obj("ButtonBack", gm.menu, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        s.menuController.buttonAchiv = Obj("ButtonAchievements", gm.menu, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
        s.menuController.buttonBack.interactable = false;
        gm.achivsNotificationIcon = Obj("AchievementsIcon", gm.menu, typeof(RectTransform), typeof(Image));
        gm.langIconRU = new Sprite("FlagRU");
        gm.langIconEN = new Sprite("FlagEN");
        gm.langIconImage = Obj("LanguageIcon", gm.menu, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

        // Inventory: hidden until a level loads.
        gm.inventory = Obj("Inventory", canvas, typeof(RectTransform), typeof(InventoryController));
        gm.inventory.SetActive(false);
        s.inventory = gm.inventoryController = gm.inventory.GetComponent<InventoryController>();
        s.inventory.levelName = Label("LevelName", gm.inventory);
        // Six inventory cells are made, each with an Image, a Toggle and a Cell. They are added to
        // the controller's list in creation order, so cells[0] is the first one made.
        for (int i = 0; i < 6; i++)
        {
            GameObject cell = Obj("Cell" + i, gm.inventory, typeof(RectTransform), typeof(Image), typeof(Toggle), typeof(Cell));
            // Cells are spaced 0.8 apart along a row at y -3.4: i = 0 sits at x -2 and i = 5 at x
            // 2.
            cell.transform.localPosition = new Vector3(-2f + i * 0.8f, -3.4f, 0f);
            cell.GetComponent<Cell>().cleanupSound = new AudioClip("Cleanup");
            s.inventory.cells.Add(cell.GetComponent<Cell>());
        }

        // Dialogs.
        gm.pauseDialog = Dialog("PauseDialog", canvas).gameObject;
        gm.pauseDialogTitleText = Label("Title", gm.pauseDialog);
        gm.pauseDialogSoundsText = Label("SoundsText", gm.pauseDialog);
        gm.pauseDialogMusicText = Label("MusicText", gm.pauseDialog);
        gm.pauseDialogContinueText = Label("ContinueText", gm.pauseDialog);
        gm.pauseDialogSkipText = Label("SkipText", gm.pauseDialog);
        gm.pauseDialogRestartText = Label("RestartText", gm.pauseDialog);
        gm.pauseDialogMenuText = Label("MenuText", gm.pauseDialog);
        // The flag passed to SwitcherObj becomes soundControl: true for the sound switch, false
        // for the music switch.
        s.soundSwitcher = SwitcherObj("SoundSwitcher", gm.pauseDialog, true);
        s.musicSwitcher = SwitcherObj("MusicSwitcher", gm.pauseDialog, false);
        gm.helpDialog = Dialog("HelpDialog", canvas).gameObject;
        gm.helpDialogTitleText = Label("Title", gm.helpDialog);
        gm.helpDialogHintText = Label("Hint", gm.helpDialog);
        gm.helpDialogContinueText = Label("ContinueText", gm.helpDialog);
        gm.lastLevelDialog = Dialog("LastLevelDialog", canvas).gameObject;
        gm.rateUsDialog = Dialog("RateDialog", canvas).gameObject;
        gm.notificationAnimator = Dialog("Notification", canvas);
        gm.notificationMessage = Label("Message", gm.notificationAnimator.gameObject);
        gm.miniAchivementDialogAnimator = Dialog("MiniAchievementDialog", canvas);
        GameObject mini = gm.miniAchivementDialogAnimator.gameObject;
        gm.miniAchivementDialogSprite00 = Obj("Sprite00", mini, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        gm.miniAchivementDialogSprite01 = Obj("Sprite01", mini, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        gm.miniAchivementDialogSprite02 = Obj("Sprite02", mini, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        gm.miniAchivementDialogSprite03 = Obj("Sprite03", mini, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        gm.miniAchivementDialogText = Label("Text", mini);
        // These particles play only when started: they do not play on awake and do not loop.
        gm.slapstickParticles = Obj("Particles", canvas, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        gm.slapstickParticles.playOnAwake = false;
        gm.slapstickParticles.loop = false;
        // The one achievement entry carries four sprites, as many as the icon Images on the
        // Nautilus controller and on the mini achievement dialog.
        gm.achievements = new[] { new GameManager.AchievementData {
            name = "Nautilus", sprite00 = new Sprite("Nautilus00"), sprite01 = new Sprite("Nautilus01"),
            sprite02 = new Sprite("Nautilus02"), sprite03 = new Sprite("Nautilus03") } };

        // The black overlay, last so it lies over everything.
        s.overlay = Obj("BlackHover", canvas, typeof(RectTransform), typeof(CanvasGroup), typeof(Image), typeof(BlackHoverController));
        // The overlay starts fully transparent with blocksRaycasts off, so it neither hides nor
        // catches taps aimed at what lies under it until something changes these values.
        s.overlay.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        s.overlay.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The cast holds because Obj created the overlay with a RectTransform.
        gm.blackHoverRectTransform = (RectTransform)s.overlay.transform;
        gm.blackHoverCanvasGroup = s.overlay.GetComponent<CanvasGroup>();
        BlackHoverController hover = s.overlay.GetComponent<BlackHoverController>();
        // The overlay controller is given every dialog built above, the mini achievement dialog
        // included.
        hover.pauseDialog = gm.pauseDialog;
        hover.helpDialog = gm.helpDialog;
        hover.achievementDialog = mini;
        hover.rateDialog = gm.rateUsDialog;
        hover.lastLevelDialog = gm.lastLevelDialog;

        // The shared keypad.
        s.keyboard = Obj("KeyboardWrapper", canvas, typeof(RectTransform), typeof(Animator), typeof(KeyboardController));
        KeyboardController kc = s.keyboard.GetComponent<KeyboardController>();
        kc.passwordText = Label("Password", s.keyboard);
        kc.showSound = new AudioClip("KeyboardShow");
        kc.tapSound = new AudioClip("KeyboardTap");
        kc.errorSound = new AudioClip("KeyboardError");
        kc.successSound = new AudioClip("KeyboardSuccess");
        // There are twelve keys: the ten digits plus c and x. Each key's object is named Key plus
        // its character, such as Key7, and points back to the same KeyboardController.
        foreach (string key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "c", "x" })
        {
            KeyboardButton kb = Obj("Key" + key, s.keyboard, typeof(RectTransform), typeof(Image), typeof(KeyboardButton)).GetComponent<KeyboardButton>();
            kb.character = key;
            kb.controller = kc;
        }

        // The hint pointer.
        GameObject helpObject = Obj("Help", canvas, typeof(RectTransform), typeof(Help));
        s.help = helpObject.GetComponent<Help>();
        GameObject pointer = Obj("Pointer", helpObject, typeof(RectTransform), typeof(Image), typeof(Animator));
        // One Pointer child supplies both the transform and the Animator handed to Help.
        s.help.pointer = pointer.transform;
        s.help.pointerAnimator = pointer.GetComponent<Animator>();

        // Activating the root lets every component added above start at once; the single Host.Step
        // then runs one frame before the scene is returned.
        s.root.SetActive(true);
        Host.Step();
        return s;
    }

    /// <summary>
    /// Obj adds the Toggle first, so the Switcher added afterwards lands on an object that already
    /// has its Toggle. The On and Off image children become stateOn and stateOff.
    /// </summary>
    private static Switcher SwitcherObj(string name, GameObject parent, bool sound)
    {
        GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Toggle));
        Switcher sw = go.AddComponent<Switcher>();
        sw.soundControl = sound;
        sw.stateOn = Obj("On", go, typeof(RectTransform), typeof(Image));
        sw.stateOff = Obj("Off", go, typeof(RectTransform), typeof(Image));
        return sw;
    }

    /// <summary>The assets that the game loads by path: the push effect, the pick sound and the levels.</summary>
    private void RegisterAssets()
    {
        GameObject effect = Host.NewPrefab("PushEffect");
        // The push effect is a prefab with a half-second ParticleSystem and a PushEffect
        // component.
        effect.AddComponent<ParticleSystem>().duration = 0.5f;
        effect.AddComponent<PushEffect>();
        Host.Assets["PushEffect"] = effect;
        Host.Assets["Sounds/PickItem"] = new AudioClip("PickItem");
        // Level 2 is built first because level 1 takes it as its next level; building level 1
        // first would give it a null next level.
        level2Prefab = BuildLevel002();
        level1Prefab = BuildLevel001(level2Prefab);
        Host.Assets["Levels/Level001"] = level1Prefab;
        Host.Assets["Levels/Level002"] = level2Prefab;
    }

    /// <summary>A level prefab's frame: the LevelController, the room whose doors' animation calls
    /// RoomController.SetDoorsOpened, the level's help and the elevator.</summary>
    public static LevelController NewLevel(int id, GameObject nextLevel, Type helpType)
    {
        // The prefab's name comes from the id in three digits: id 2 gives Level002.
        GameObject root = Host.NewPrefab(string.Format("Level{0:D3}", id));
        LevelController level = root.AddComponent<LevelController>();
        level.id = id;
        level.nextLevel = nextLevel;
        // The room object gets the Animator stored as roomAnimator and a RoomController that
        // points back to this level.
        GameObject room = Obj("Room", root, typeof(Animator), typeof(RoomController));
        level.roomAnimator = room.GetComponent<Animator>();
        room.GetComponent<RoomController>().levelController = level;
        room.GetComponent<RoomController>().openDoorsSound = new AudioClip("OpenDoors");
        // The help object is always named Help, which is what HelpOf looks up; with a null
        // helpType no Help child exists.
        if (helpType != null) Obj("Help", root, typeof(Animator), helpType);
        // Every level gets an Elevator level object one unit below the level root.
        LevelObj("Elevator", root, typeof(Elevator)).transform.localPosition = new Vector3(0f, -1f, 0f);
        return level;
    }

    /// <summary>
    /// Finds the level root's direct child named Help and returns its T. This works only on levels
    /// built with a help type; otherwise Find gives null and the GetComponent call throws.
    /// </summary>
    public static T HelpOf<T>(LevelController level) where T : HelpBehaviour
    {
        return level.transform.Find("Help").GetComponent<T>();
    }

    /// <summary>
    /// Level 1 has a button at x 1.5 and a Light object that starts hidden. The button is wired to
    /// the light, the level and the Level001Help, and the help in turn gets the button's transform.
    /// </summary>
    private static GameObject BuildLevel001(GameObject next)
    {
        LevelController level = NewLevel(1, next, typeof(Level001Help));
        GameObject button = LevelObj("Button", level.gameObject, typeof(Level001Button));
        button.transform.localPosition = new Vector3(1.5f, 0f, 0f);
        GameObject light = LevelObj("Light", level.gameObject);
        light.SetActive(false);
        Level001Button b = button.GetComponent<Level001Button>();
        b.light = light;
        b.levelController = level;
        b.onClickSound = new AudioClip("ButtonClick");
        b.help = HelpOf<Level001Help>(level);
        HelpOf<Level001Help>(level).buttonTransform = button.transform;
        return level.gameObject;
    }

    /// <summary>
    /// Level 2 is the last level, so its next level is null. Its root also gets an Animator, whose
    /// triggers Program prints after the lock is used, and a Level002Controller.
    /// </summary>
    private static GameObject BuildLevel002()
    {
        LevelController level = NewLevel(2, null, typeof(Level002Help));
        level.gameObject.AddComponent<Animator>();
        level.gameObject.AddComponent<Level002Controller>().onLockOpen = new AudioClip("LockOpen");
        Level002Help help = HelpOf<Level002Help>(level);
        GameObject carpet = LevelObj("Carpet", level.gameObject, typeof(Level002Carpet));
        carpet.transform.localPosition = new Vector3(-1f, -2f, 0f);
        Level002Carpet c = carpet.GetComponent<Level002Carpet>();
        // leftBounce is -1.5 and rightBounce is 1.5, symmetric about the level's origin, while the
        // carpet starts at local x -1.
        c.leftBounce = -1.5f;
        c.rightBounce = 1.5f;
        c.onDragSound = new AudioClip("CarpetDrag");
        c.help = help;
        GameObject key = LevelObj("Key", level.gameObject, typeof(Entity));
        // The key sits at the carpet's local x and y but at z 0.5 instead of 0.
        key.transform.localPosition = new Vector3(-1f, -2f, 0.5f);
        Entity k = key.GetComponent<Entity>();
        k.help = help;
        // The pickup, select and deselect requirements name KeyPicked and KeySelected; select and
        // deselect share one name with opposite values.
        k.onPickupRequirement = new HelpBehaviour.Requirement { name = "KeyPicked", value = true };
        k.onSelectRequirement = new HelpBehaviour.Requirement { name = "KeySelected", value = true };
        k.onDeselectRequirement = new HelpBehaviour.Requirement { name = "KeySelected", value = false };
        GameObject doorLock = LevelObj("Lock", level.gameObject, typeof(Level002Lock));
        doorLock.transform.localPosition = new Vector3(0.5f, 1f, 0f);
        Level002Lock l = doorLock.GetComponent<Level002Lock>();
        // The lock needs this key entity and is given the same level and help as the other level-2
        // objects.
        l.requiredEntity = k;
        l.levelController = level;
        l.help = help;
        // The help gets the transforms of the carpet, the key and the lock.
        help.carpet = carpet.transform;
        help.key = key.transform;
        help.doorLock = doorLock.transform;
        return level.gameObject;
    }
}
