/*
 * Drives the game through its main scene with simulated time and input: tests seed PlayerPrefs,
 * call the game's public methods or tap and drag objects, advance the clock with Host.Run or
 * Host.Step, then check saved values, UI text, animator triggers, played clips, opened URLs and ad
 * requests. Saved values have to be set before the start or level load that reads them.
 * PlayerPrefs, Screen, Appodeal.Requests and the Host lists are static, so their contents carry
 * from one step of a test to the next. Destroyed objects are checked with ==, which the stubbed
 * Object treats as equal to null.
 */
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The game-wide jobs G1 to G17, each through the main scene as the example builds it.</summary>
public class GameTests : GameTest
{

    [Fact]
    public void G1_FirstStartOpensLevelOneAndAppliesSavedSettings()
    {
        // Every setting differs from its default, so each check after the restart shows Start read
        // that key from the file: level one stays completed instead of being reset to opened,
        // sound and music start off, Russian text loads and the achievements badge shows.
        PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_COMPLETED);
        PlayerPrefs.SetInt("AUDIO_SOUND_STATE", GameManager.AUDIO_STATE_OFF);
        PlayerPrefs.SetInt("AUDIO_MUSIC_STATE", GameManager.AUDIO_STATE_OFF);
        PlayerPrefs.SetString("lang", "ru");
        PlayerPrefs.SetInt("Achievements.HasBeenChanged", 1);
        Restart();
        Assert.Equal(LevelButton.STATE_COMPLETED, PlayerPrefs.GetInt("LEVEL001_STATE"));
        Assert.False(scene.audioManager.GetSoundEnabled());
        Assert.True(scene.music.mute);
        Assert.Equal("Продолжить", GM.continueButtonText.text);
        Assert.Equal("Пауза", GM.pauseDialogTitleText.text);
        Assert.Equal("Подсказка", GM.helpDialogTitleText.text);
        Assert.True(GM.achivsNotificationIcon.activeSelf);
        // The requests are compared as a whole list, so an extra or reordered call fails the
        // check.
        Assert.Equal(new[] { "disableLocationPermissionCheck", "initialize 7", "show 8" }, Appodeal.Requests);

        // DeleteAll clears only the values in memory; Restart then saves that empty set over the
        // file, so the second start finds no keys and falls back to defaults: level one opened,
        // sound and music on, English text, no badge.
        PlayerPrefs.DeleteAll();
        Restart();
        Assert.Equal(LevelButton.STATE_OPENED, PlayerPrefs.GetInt("LEVEL001_STATE"));
        Assert.True(scene.audioManager.GetSoundEnabled());
        Assert.False(scene.music.mute);
        Assert.Equal("Continue", GM.continueButtonText.text);
        Assert.Equal("Help", GM.helpDialogTitleText.text);
        Assert.False(GM.achivsNotificationIcon.activeSelf);
    }

    /// <summary>A new start: the saved settings are read back from the file and GameManager starts again.</summary>
    private void Restart()
    {
        // Save must come before Reload, which throws the in-memory values away; without it the
        // settings written by the test would never reach the new start.
        PlayerPrefs.Save();
        PlayerPrefs.Reload();
        // Start runs again on the existing object by message; SendMessage logs an error when no
        // component there has a method of that name.
        scene.gameManagerObject.SendMessage("Start");
    }

    [Fact]
    public void G2_ContinueLoadsTheHighestOpenedLevel()
    {
        // Marking level two opened makes it the highest one, so Continue has to pick it.
        PlayerPrefs.SetInt("LEVEL002_STATE", LevelButton.STATE_OPENED);
        GM.ContinueGame();
        // The load is timed: 0.4 s after Continue no level is current yet, and by 0.6 s level two
        // sits under sceneHolder with game music playing and the inventory shown.
        Host.Run(0.4f);
        Assert.Null(GM.GetCurrentLevel());
        Host.Run(0.2f);
        LevelController level = GM.GetCurrentLevel();
        Assert.Equal(2, level.id);
        Assert.Equal(GM.sceneHolder.transform, level.transform.parent);
        Assert.Equal("Level 002", scene.inventory.levelName.text);
        Assert.Equal(GM.musicGame, scene.music.clip);
        Assert.True(Played(GM.musicGame));
        Assert.False(GM.menu.activeSelf);
        Assert.True(GM.inventory.activeSelf);
        // Another 0.6 s, 1.2 s in all, lets the overlay fade back to fully clear.
        Host.Run(0.6f);
        Assert.Equal(0f, scene.overlay.GetComponent<Image>().color.a);

        // A key is picked up so the reload through Continue can be seen to destroy the old level
        // and empty every inventory cell.
        Entity key = Find<Entity>(level, "Key");
        Pick(key);
        GM.ContinueGame();
        Host.Run(1.1f);
        Assert.True(level == null);
        Assert.True(scene.inventory.cells.All(c => c.isEmpty()));

        // With level seven opened, Continue shows the last-level dialog instead of loading, and
        // the Show trigger is set without any time run.
        PlayerPrefs.SetInt("LEVEL007_STATE", LevelButton.STATE_OPENED);
        GM.ContinueGame();
        Assert.True(Triggered(GM.lastLevelDialog.transform, "Show"));
    }

    [Fact]
    public void G3_LevelButtonsShowStateAndLoadOnlyOpenLevels()
    {
        PlayerPrefs.SetInt("LEVEL001_STATE", LevelButton.STATE_COMPLETED);
        PlayerPrefs.SetInt("LEVEL002_STATE", LevelButton.STATE_OPENED);
        scene.menuController.ShowLevelsSubmenu();
        // The submenu fade must finish before the buttons are refreshed and read.
        Host.Run(0.6f);
        GM.UpdateLevelButtons();
        LevelButton done = scene.levelButtons[0], open = scene.levelButtons[1], closed = scene.levelButtons[2];
        // Each state has its look: completed shows the label and no lock, opened shows the label
        // ("002" here) with the small lock, closed shows only the big lock.
        Assert.True(done.label.gameObject.activeSelf && !done.smallLock.activeSelf && !done.bigLock.activeSelf);
        Assert.Equal("002", open.label.text);
        Assert.True(open.smallLock.activeSelf && !open.bigLock.activeSelf);
        Assert.True(closed.bigLock.activeSelf && !closed.label.gameObject.activeSelf);

        // A closed level must not start the transition, so the black cover still lets clicks
        // through; the opened one loads level two within 1.1 s.
        closed.OnClick();
        Assert.False(GM.blackHoverCanvasGroup.blocksRaycasts);
        open.OnClick();
        Host.Run(1.1f);
        Assert.Equal(2, GM.GetCurrentLevel().id);
        scene.menuController.ShowMainSubmenu();
    }

    [Fact]
    public void G4_DoorsOpenedCompletesTheLevelAndTheElevatorMovesOn()
    {
        LevelController level = Load(scene.level1Prefab);
        // Tapping the elevator before the doors open leaves the current level unchanged even after
        // 1.1 s.
        GameObject elevator = Find(level, "Elevator");
        Tap(elevator);
        Host.Run(1.1f);
        Assert.Same(level, GM.GetCurrentLevel());

        // Opening the doors by message completes level one and opens level two in PlayerPrefs at
        // once; only then does the elevator tap load level two.
        level.roomAnimator.SendMessage("SetDoorsOpened");
        Assert.Equal(LevelButton.STATE_COMPLETED, PlayerPrefs.GetInt("LEVEL001_STATE"));
        Assert.Equal(LevelButton.STATE_OPENED, PlayerPrefs.GetInt("LEVEL002_STATE"));
        Tap(elevator);
        Host.Run(1.1f);
        level = GM.GetCurrentLevel();
        Assert.Equal(2, level.id);

        level.roomAnimator.SendMessage("SetDoorsOpened");
        Assert.IsType<System.NullReferenceException>(Host.Errors.Single());
        // Clearing Host.Errors after the single expected entry keeps it out of any later check of
        // the list.
        Host.Errors.Clear();
        Tap(Find(level, "Elevator"));
        // On level two the elevator leads to the last-level dialog rather than another level.
        Assert.True(Triggered(GM.lastLevelDialog.transform, "Show"));
    }

    [Fact]
    public void G5_AdsOnSkipAndOnEveryFourthLevelFromEight()
    {
        // Levels are built from the last back, each given the following level as its second
        // argument, so the chain is 6, 8, 12 and a skip from 8 lands on 12.
        LevelController twelve = MainScene.NewLevel(12, null, null);
        LevelController eight = MainScene.NewLevel(8, twelve.gameObject, null);
        LevelController six = MainScene.NewLevel(6, eight.gameObject, null);
        Load(six);
        // Loading six asks for no ad and loading eight for one; Requests is cleared between so the
        // skip to twelve is seen to add exactly one more.
        Assert.Empty(Appodeal.Requests);
        Load(eight);
        Assert.Equal(new[] { "show 1" }, Appodeal.Requests);
        Appodeal.Requests.Clear();
        GM.SkipLevel();
        Host.Run(1.1f);
        Assert.Equal(12, GM.GetCurrentLevel().id);
        Assert.Equal(new[] { "show 2" }, Appodeal.Requests);
    }

    [Fact]
    public void G6_PauseDialogRestartsSkipsAndReturnsToTheMenu()
    {
        LevelController level = Load(scene.level1Prefab);
        Image overlay = scene.overlay.GetComponent<Image>();
        // The overlay fades to 0.7 alpha within 0.3 s on show and back to 0 on hide, each step
        // firing its animator trigger.
        GM.ShowPauseDialog();
        Host.Run(0.3f);
        Assert.Equal(0.7f, overlay.color.a, 3);
        Assert.True(Triggered(GM.pauseDialog.transform, "Show"));
        GM.HidePauseDialog();
        Host.Run(0.3f);
        Assert.Equal(0f, overlay.color.a);
        Assert.True(Triggered(GM.pauseDialog.transform, "Hide"));

        // Restart destroys the old copy and loads level one afresh.
        GM.RestartLevel();
        Host.Run(1.1f);
        Assert.True(level == null);
        Assert.Equal(1, GM.GetCurrentLevel().id);

        // Skipping opens level two but leaves level one opened, not completed; a second skip, from
        // level two, shows the last-level dialog at once.
        GM.SkipLevel();
        Host.Run(1.1f);
        Assert.Equal(2, GM.GetCurrentLevel().id);
        Assert.Equal(LevelButton.STATE_OPENED, PlayerPrefs.GetInt("LEVEL001_STATE"));
        Assert.Equal(LevelButton.STATE_OPENED, PlayerPrefs.GetInt("LEVEL002_STATE"));
        GM.SkipLevel();
        Assert.True(Triggered(GM.lastLevelDialog.transform, "Show"));

        // A picked key shows that going back to the menu also empties the inventory, besides
        // unloading the level, switching to menu music and swapping the inventory for the menu.
        Pick(Find<Entity>(GM.GetCurrentLevel(), "Key"));
        GM.ShowMainMenu();
        Host.Run(0.6f);
        Assert.Null(GM.GetCurrentLevel());
        Assert.Equal(GM.musicMenu, scene.music.clip);
        Assert.True(scene.inventory.cells.All(c => c.isEmpty()));
        Assert.False(GM.inventory.activeSelf);
        Assert.True(GM.menu.activeSelf);
    }

    [Fact]
    public void G7_SoundAndMusicSwitchesSaveAndApply()
    {
        Toggle sound = scene.soundSwitcher.GetComponent<Toggle>(), music = scene.musicSwitcher.GetComponent<Toggle>();
        // Setting isOn notifies nothing here, so UpdateState is called after each change to save
        // the switch and apply it.
        sound.isOn = false;
        scene.soundSwitcher.UpdateState();
        music.isOn = false;
        scene.musicSwitcher.UpdateState();
        Assert.Equal(GameManager.AUDIO_STATE_OFF, PlayerPrefs.GetInt("AUDIO_SOUND_STATE"));
        Assert.Equal(GameManager.AUDIO_STATE_OFF, PlayerPrefs.GetInt("AUDIO_MUSIC_STATE"));
        Assert.True(scene.music.mute);
        Assert.True(scene.soundSwitcher.stateOff.activeSelf && !scene.soundSwitcher.stateOn.activeSelf);
        AudioClip clip = new AudioClip("Probe");
        // With sound off, neither an immediate nor a delayed sound plays within 0.3 s.
        scene.audioManager.PlaySound(clip);
        scene.audioManager.PlaySound(clip, 0.1f);
        Host.Run(0.3f);
        Assert.Empty(Host.Played);

        sound.isOn = true;
        scene.soundSwitcher.UpdateState();
        music.isOn = true;
        scene.musicSwitcher.UpdateState();
        Assert.False(scene.music.mute);
        GameObject woken = MainScene.Obj("Woken", GM.pauseDialog, typeof(Toggle));
        // The object is made inactive before the Switcher is added, so stateOn and stateOff are
        // assigned before activation makes it read the saved state and show the on marker.
        woken.SetActive(false);
        Switcher fresh = woken.AddComponent<Switcher>();
        fresh.stateOn = MainScene.Obj("On", woken);
        fresh.stateOff = MainScene.Obj("Off", woken);
        woken.SetActive(true);
        Assert.True(woken.GetComponent<Toggle>().isOn && fresh.stateOn.activeSelf && !fresh.stateOff.activeSelf);
        Object.Destroy(woken);
        // The second argument delays the sound: at 0.3 s nothing has played, and by 0.6 s, past
        // the 0.5 s delay, it is the one clip played.
        scene.audioManager.PlaySound(clip, 0.5f);
        Host.Run(0.3f);
        Assert.Empty(Host.Played);
        Host.Run(0.3f);
        Assert.Equal(new[] { clip }, Host.Played);
    }

    [Fact]
    public void G8_LanguageTogglesAndRefillsEveryText()
    {
        // ChangeLanguage flips between en-US and ru, saves the choice and refills every text, the
        // achievement panel included; the icon shown is the other language's.
        GM.ChangeLanguage();
        Assert.Equal("ru", PlayerPrefs.GetString("lang"));
        Assert.Equal("Уровни", GM.levelsButtonText.text);
        Assert.Equal("Пропустить уровень", GM.pauseDialogSkipText.text);
        Assert.Equal("Подсказка", GM.helpDialogTitleText.text);
        Assert.Equal("Уровни", GM.levelsDialogTitleText.text);
        Assert.StartsWith("Артефакт: Наутилус", scene.nautilusController.achDescription.text);
        Assert.Same(GM.langIconEN, GM.langIconImage.sprite);
        GM.ChangeLanguage();
        Assert.Equal("en-US", PlayerPrefs.GetString("lang"));
        Assert.Equal("Levels", GM.levelsDialogTitleText.text);
        Assert.Same(GM.langIconRU, GM.langIconImage.sprite);
    }

    [Fact]
    public void G9_RateDialogOnItsLevelAndTheOverlayClosesShownDialogs()
    {
        // With RateOnLevel at 2, loading level one leaves the rate dialog alone and loading level
        // two shows it.
        PlayerPrefs.SetInt("RateOnLevel", 2);
        Load(scene.level1Prefab);
        Assert.False(Triggered(GM.rateUsDialog.transform, "Show"));
        Load(scene.level2Prefab);
        Assert.True(Triggered(GM.rateUsDialog.transform, "Show"));

        // Playing the show state first puts the dialog in its shown state, so the overlay tap
        // closes it and saves a RateOnLevel of 12; the hide state is then played to return it to
        // hidden.
        GM.rateUsDialog.GetComponent<Animator>().Play("PauseDialogShow");
        Tap(scene.overlay);
        Assert.True(Triggered(GM.rateUsDialog.transform, "Hide"));
        Assert.Equal(12, PlayerPrefs.GetInt("RateOnLevel"));
        GM.rateUsDialog.GetComponent<Animator>().Play("PauseDialogHide");

        // Rating sets RateOnLevel to 999 and opens one market URL; the two social buttons open one
        // more each, three in all.
        GM.RateTheGame();
        Assert.Equal(999, PlayerPrefs.GetInt("RateOnLevel"));
        Assert.StartsWith("market://details?id=", Host.OpenedUrls.Single());
        GM.OpenVK();
        GM.OpenFB();
        Assert.Equal(3, Host.OpenedUrls.Count);

        // A new RateDialogController in the scene shows the rate dialog within one step; the
        // triggers are cleared first so the check sees only that Show.
        GameObject rater = MainScene.Obj("Rater", scene.root, typeof(RateDialogController));
        GM.rateUsDialog.GetComponent<Animator>().triggers.Clear();
        Host.Step();
        Assert.True(Triggered(GM.rateUsDialog.transform, "Show"));
        Object.Destroy(rater);
    }

    [Fact]
    public void G10_AchievementPartsCountOnceAndTheFourthShowsTheDialog()
    {
        // Parts are built under an inactive holder so their names, positions and the saved pick of
        // part 03 are in place before they start.
        GameObject holder = MainScene.Obj("Parts", scene.root);
        holder.SetActive(false);
        Achievement[] parts = new Achievement[4];
        for (int i = 0; i < 4; i++)
        {
            parts[i] = MainScene.LevelObj("Part" + i, holder, typeof(Achievement)).GetComponent<Achievement>();
            parts[i].achievementName = "Nautilus";
            parts[i].partPosition = "0" + i;
        }
        PlayerPrefs.SetInt("Achievements.Nautilus.03.Picked", 1);
        holder.SetActive(true);
        Host.Step();
        // A part already saved as picked hides itself once active.
        Assert.False(parts[3].gameObject.activeSelf);

        // Two taps on one part count once: PartsCollected is 1 and the notification reads part 1
        // of 4.
        Tap(parts[1].gameObject);
        Tap(parts[1].gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievements.Nautilus.PartsCollected"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievements.Nautilus.01.Picked"));
        Assert.True(GM.achivsNotificationIcon.activeSelf);
        Assert.Equal("Artefact part found: Nautilus\nPart 1 of 4", GM.notificationMessage.text);
        // After 1.1 s the picked part has grown to three times its scale and faded to clear.
        Host.Run(1.1f);
        Assert.Equal(3f, parts[1].transform.localScale.x, 3);
        Assert.Equal(0f, parts[1].GetComponent<SpriteRenderer>().color.a, 3);

        GM.achievementsManager.UpdateControllers();
        AchievementController panel = scene.nautilusController;
        // A collected part's icon uses the default material, a missing one the mask material.
        Assert.Same(panel.defaultMaterial, panel.achIcon01.material);
        Assert.Same(panel.maskMaterial, panel.achIcon00.material);
        Assert.EndsWith("Part: 1 of 4", panel.achDescription.text);

        // The count is raised to 3 directly, so tapping part 2 makes the fourth: the mini dialog
        // shows its text and sprite, the fanfare plays, the particles run and icon 00 switches to
        // the default material.
        PlayerPrefs.SetInt("Achievements.Nautilus.PartsCollected", 3);
        Tap(parts[2].gameObject);
        Assert.True(Triggered(GM.miniAchivementDialogAnimator, "Show"));
        Assert.Equal("Congratulations: Nautilus", GM.miniAchivementDialogText.text);
        Assert.Same(GM.achievements[0].sprite02, GM.miniAchivementDialogSprite02.sprite);
        Assert.True(Played(GM.fanfareSound));
        Assert.True(GM.slapstickParticles.isPlaying);
        GM.achievementsManager.UpdateControllers();
        Assert.Same(panel.defaultMaterial, panel.achIcon00.material);
        Assert.EndsWith("All parts collected", panel.achDescription.text);

        GM.HideMiniAchievementDialog();
        Assert.True(Triggered(GM.miniAchivementDialogAnimator, "Hide"));
        // Reading the changes clears the badge set by the first pick.
        GM.ReadAchivesChanges();
        Assert.False(GM.achivsNotificationIcon.activeSelf);
        Object.Destroy(holder);
    }

    [Fact]
    public void G11_MenuPanelsFadeAndSwitchTheButtons()
    {
        MainMenuController menu = scene.menuController;
        // Both buttons are disabled while a panel fades; at 0.3 s the main panel is still active,
        // and by 0.6 s it is gone, the levels panel is fully opaque and the buttons work again.
        menu.ShowLevelsSubmenu();
        Assert.False(menu.buttonBack.interactable || menu.buttonAchiv.interactable);
        Host.Run(0.3f);
        Assert.True(menu.mainGroup.gameObject.activeSelf);
        Host.Run(0.3f);
        Assert.False(menu.mainGroup.gameObject.activeSelf);
        Assert.Equal(1f, menu.levelsGroup.alpha);
        Assert.True(menu.buttonBack.interactable && menu.buttonAchiv.interactable);

        // Levels to achievements takes longer: the levels panel is still active at 0.6 s and gone
        // by 0.8 s; the achievements button then stays disabled since that panel is open.
        menu.ShowAchievementsSubmenu();
        Host.Run(0.6f);
        Assert.True(menu.levelsGroup.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(menu.levelsGroup.gameObject.activeSelf);
        Assert.True(menu.buttonBack.interactable && !menu.buttonAchiv.interactable);

        // The main panel is fully shown at once, the achievements panel is gone by 0.3 s, and on
        // the main panel only the back button is disabled.
        menu.ShowMainSubmenu();
        Assert.Equal(1f, menu.mainGroup.alpha);
        Host.Run(0.3f);
        Assert.False(menu.achievementsGroup.gameObject.activeSelf);
        Assert.True(!menu.buttonBack.interactable && menu.buttonAchiv.interactable);

        // Quit is counted by the host instead of ending the process, so one call gives a count of
        // 1.
        menu.Quit();
        Assert.Equal(1, Host.QuitCalls);
    }

    [Fact]
    public void G12_ItemsFlyToCellsAndCombine()
    {
        // Seven items on a level-3 prefab: item 0 combines with item 1 into item 6, which starts
        // inactive, and item 2 sets the help's Picked and Selected values on pickup, select and
        // deselect.
        LevelController prefab = MainScene.NewLevel(3, null, typeof(Level001Help));
        Entity[] items = new Entity[7];
        for (int i = 0; i < items.Length; i++)
            items[i] = MainScene.LevelObj("Item" + i, prefab.gameObject, typeof(Entity)).GetComponent<Entity>();
        // With its 2 by 1.5 sprite, item 0 ends in its cell at scale 0.5, so 1 unit wide, at local
        // (0, 0, -3).
        items[0].GetComponent<SpriteRenderer>().sprite = new Sprite("Wide", 2f, 1.5f);
        items[0].combineWith = items[1];
        items[0].combineResult = items[6];
        items[6].gameObject.SetActive(false);
        items[2].help = MainScene.HelpOf<Level001Help>(prefab);
        items[2].onPickupRequirement = new HelpBehaviour.Requirement { name = "Picked", value = true };
        items[2].onSelectRequirement = new HelpBehaviour.Requirement { name = "Selected", value = true };
        items[2].onDeselectRequirement = new HelpBehaviour.Requirement { name = "Selected", value = false };
        LevelController level = Load(prefab);
        Entity[] e = Enumerable.Range(0, 7).Select(i => Find<Entity>(level, "Item" + i)).ToArray();
        Level001Help help = MainScene.HelpOf<Level001Help>(level);

        // A tapped item plays the pick sound and hides while it flies; after 1 s it shows again in
        // the first cell, and by 1.2 s the push effect clone is gone.
        Tap(e[0].gameObject);
        Assert.True(Played((AudioClip)Resources.Load("Sounds/PickItem")));
        Assert.False(e[0].gameObject.activeSelf);
        Host.Run(1f);
        Cell first = scene.inventory.cells[0];
        Assert.Same(e[0], first.GetEntity());
        Assert.True(e[0].gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0, -3), e[0].transform.localPosition);
        Assert.Equal(0.5f, e[0].transform.localScale.x, 3);
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("PushEffect(Clone)"));

        // Items 1 to 5 fill further cells; picking item 2 sets Picked.
        for (int i = 1; i < 6; i++) Pick(e[i]);
        Assert.True(help.GetValue("Picked"));
        // Item 6 is briefly activated and picked to show it gets no cell, then hidden again so it
        // can later appear as the combine result.
        e[6].gameObject.SetActive(true);
        Pick(e[6]);
        Assert.Null(CellOf(e[6]));
        e[6].gameObject.SetActive(false);

        // Selection is exclusive: selecting item 3 after item 2 leaves only cell 3 on, and tapping
        // the selected cell again clears it; for item 2 that also sets Selected back to false.
        Select(e[2]);
        Assert.True(help.GetValue("Selected"));
        Select(e[3]);
        Assert.Equal(new[] { scene.inventory.cells[3] }, scene.inventory.cells.Where(c => c.GetToggle().isOn));
        Host.Tap(CellOf(e[3]).gameObject);
        Assert.Null(scene.inventory.FindSelectedCell());
        Select(e[2]);
        Host.Tap(CellOf(e[2]).gameObject);
        Assert.False(help.GetValue("Selected"));

        // Tapping another cell while item 0 is selected combines only with its partner: on item
        // 2's cell it stays, on item 1's cell both are destroyed and item 6 takes cell 0.
        Select(e[0]);
        Host.Tap(CellOf(e[2]).gameObject);
        Assert.True(Has(e[0]));
        Select(e[0]);
        Host.Tap(CellOf(e[1]).gameObject);
        Assert.True(e[0] == null && e[1] == null);
        Assert.Same(e[6], scene.inventory.cells[0].GetEntity());
    }

    [Fact]
    public void G13_HintPointerTapsDragsAndHides()
    {
        // The pointer jumps to a tapped point and fires Tap; a drag from (0, 0) to (2, 0) fires
        // Drag and loops: past 1 by 1.2 s, back at 0 by 1.7 s, past 1 again by 2.9 s.
        Help help = scene.help;
        help.Tap(new Vector2(1f, 2f));
        Assert.Equal(new Vector3(1f, 2f, 0f), help.pointer.localPosition);
        Assert.True(Triggered(help.pointerAnimator, "Tap"));
        help.Drag(new Vector2(0f, 0f), new Vector2(2f, 0f));
        Assert.True(Triggered(help.pointerAnimator, "Drag"));
        Host.Run(1.2f);
        Assert.True(help.pointer.localPosition.x > 1f);
        Host.Run(0.5f);
        Assert.Equal(0f, help.pointer.localPosition.x);
        Host.Run(1.2f);
        Assert.True(help.pointer.localPosition.x > 1f);
        // A new tap ends the loop, so the pointer stays at the tapped zero after 2 s.
        help.Tap(Vector2.zero);
        Host.Run(2f);
        Assert.Equal(Vector3.zero, help.pointer.localPosition);
        // Hide takes a time: the pointer is hidden at once and shown again after the 0.5 s,
        // checked at 0.6 s.
        help.Hide(0.5f);
        Assert.False(help.pointer.gameObject.activeSelf);
        Host.Run(0.6f);
        Assert.True(help.pointer.gameObject.activeSelf);

        // The state played on the prefab's Help animator before loading carries into the loaded
        // copy, and a state played there later is reported after one step.
        LevelController prefab = MainScene.NewLevel(3, null, typeof(Level003Help));
        prefab.transform.Find("Help").GetComponent<Animator>().Play("PickTheScrap");
        Level003Help levelHelp = MainScene.HelpOf<Level003Help>(prefab);
        levelHelp.clockController = MainScene.LevelObj("Clock", prefab.gameObject, typeof(IndustrialClock)).GetComponent<IndustrialClock>();
        levelHelp.clockController.industrialAnimator = levelHelp.GetComponent<Animator>();
        levelHelp = MainScene.HelpOf<Level003Help>(Load(prefab));
        Assert.Equal("PickTheScrap", levelHelp.GetState().ToString());
        levelHelp.GetComponent<Animator>().Play("SelectTheScrap");
        Host.Step();
        Assert.Equal("SelectTheScrap", levelHelp.GetState().ToString());
        // Tapping the clock sets the help's InPast value.
        Tap(levelHelp.clockController.gameObject);
        Assert.True(levelHelp.GetValue("InPast"));

        // The help dialog's Show and Hide fire at once, without running time.
        GM.ShowHelpDialog();
        Assert.True(Triggered(GM.helpDialog.transform, "Show"));
        GM.HideHelpDialog();
        Assert.True(Triggered(GM.helpDialog.transform, "Hide"));
    }

    [Fact]
    public void G14_KeypadChecksTheLevelCode()
    {
        LevelController prefab = MainScene.NewLevel(13, null, null);
        // The prefab's keypad settings: password 42, and OpenRoom called on the level controller
        // when it is entered.
        LevelKeyboardController keys = prefab.gameObject.AddComponent<LevelKeyboardController>();
        keys.validPassword = "42";
        keys.onValidPasswordEntered = "OpenRoom";
        keys.onValidPasswordEnteredComponent = prefab;
        LevelController level = Load(prefab);
        KeyboardController pad = scene.keyboard.GetComponent<KeyboardController>();
        level.GetComponent<LevelKeyboardController>().ShowKeyboard();
        Assert.True(Triggered(pad, "Show"));
        // Keys are children named by their character, with Keyc clearing and Keyx closing; two
        // wrong digits show ERROR and leave the room shut, the right two show SUCCESS and open it.
        Tap(scene.keyboard.transform.Find("Key4").gameObject);
        Assert.Equal("4", pad.passwordText.text);
        Tap(scene.keyboard.transform.Find("Keyc").gameObject);
        Assert.Equal("", pad.passwordText.text);
        Tap(scene.keyboard.transform.Find("Key4").gameObject);
        Tap(scene.keyboard.transform.Find("Key1").gameObject);
        Assert.Equal("ERROR", pad.passwordText.text);
        Assert.False(Opened(level));
        Tap(scene.keyboard.transform.Find("Key4").gameObject);
        Tap(scene.keyboard.transform.Find("Key2").gameObject);
        Assert.Equal("SUCCESS", pad.passwordText.text);
        Assert.True(Opened(level));

        // The room animator's triggers are cleared so the earlier opening is not seen again by the
        // final check.
        level.roomAnimator.triggers.Clear();
        Tap(scene.keyboard.transform.Find("Keyx").gameObject);
        Assert.True(Triggered(pad, "Hide"));
        // Setting the same password straight on the pad and entering it must not open the room.
        pad.SetValidPassword("42");
        Tap(scene.keyboard.transform.Find("Key4").gameObject);
        Tap(scene.keyboard.transform.Find("Key2").gameObject);
        Assert.False(Opened(level));
    }

    [Fact]
    public void G15_RoomMovesAndInputLock()
    {
        LevelController prefab = MainScene.NewLevel(5, null, null);
        // Level 5 holds a View object plus the portals, holes, hatch and cover that move it or
        // move on it.
        GameObject room = MainScene.Obj("View", prefab.gameObject);
        ClassicPortal left = MainScene.LevelObj("LeftPortal", prefab.gameObject, typeof(ClassicPortal)).GetComponent<ClassicPortal>();
        left.leftPortal = true;
        left.room = room;
        ClassicPortal right = MainScene.LevelObj("RightPortal", prefab.gameObject, typeof(ClassicPortal)).GetComponent<ClassicPortal>();
        right.room = room;
        MagicHole top = MainScene.LevelObj("Hole", prefab.gameObject, typeof(MagicHole)).GetComponent<MagicHole>();
        top.room = room;
        top.openedDoor = MainScene.LevelObj("HoleOpened", prefab.gameObject);
        top.openedDoor.GetComponent<SpriteRenderer>().color = Color.clear;
        MagicHole bottom = MainScene.LevelObj("HoleBottom", prefab.gameObject, typeof(MagicHole)).GetComponent<MagicHole>();
        bottom.undergroundHole = true;
        bottom.room = room;
        SubmarineHole hatch = MainScene.LevelObj("Hatch", prefab.gameObject, typeof(SubmarineHole)).GetComponent<SubmarineHole>();
        hatch.underwater = true;
        hatch.controller = prefab;
        hatch.objectToMove = room;
        SubmarineCover cover = MainScene.LevelObj("Cover", prefab.gameObject, typeof(SubmarineCover)).GetComponent<SubmarineCover>();
        cover.leftBounce = -1f;
        cover.rightBounce = 1f;
        cover.help = MainScene.Obj("Help", prefab.gameObject, typeof(Animator), typeof(Level001Help)).GetComponent<Level001Help>();
        prefab.gameObject.AddComponent<IndustrialController>().controller = prefab;
        AnimationPlaySound sounds = prefab.gameObject.AddComponent<AnimationPlaySound>();
        sounds.sound01 = new AudioClip("Sound01");
        LevelController level = Load(prefab);
        Transform view = level.transform.Find("View");

        // Each tap starts a move that ends within 1.1 s: the left portal shifts the view to x =
        // -4.8, the right one back to 0.
        Tap(Find(level, "LeftPortal"));
        Host.Run(1.1f);
        Assert.Equal(-4.8f, view.localPosition.x, 3);
        Tap(Find(level, "RightPortal"));
        Host.Run(1.1f);
        Assert.Equal(0f, view.localPosition.x, 3);

        // The first tap on the hole fades its open door to full alpha within 0.6 s; the second
        // lifts the view to y = 6, and the bottom hole brings it back to 0.
        MagicHole hole = Find<MagicHole>(level, "Hole");
        Tap(hole.gameObject);
        Host.Run(0.6f);
        Assert.Equal(1f, Find<SpriteRenderer>(level, "HoleOpened").color.a);
        Tap(hole.gameObject);
        Host.Run(1.1f);
        Assert.Equal(6f, view.localPosition.y, 3);
        Tap(Find(level, "HoleBottom"));
        Host.Run(1.1f);
        Assert.Equal(0f, view.localPosition.y, 3);

        // Input is locked while the hatch moves the room, so the cover cannot be reached until the
        // move ends with the view at y = 6.
        Tap(Find(level, "Hatch"));
        Assert.False(Host.Reachable(Find(level, "Cover")));
        Host.Run(1.1f);
        Assert.Equal(6f, view.localPosition.y, 3);
        Assert.True(Host.Reachable(Find(level, "Cover")));

        // Dragging the cover by 0.5 puts it at x = 0.5; a further 2 would carry it to 2.5, past
        // its right bounce of 1, yet it ends below 1 and the help records CoverRemoved.
        GameObject coverObject = Find(level, "Cover");
        Host.DragBy(coverObject, new Vector2(0.5f, 0f));
        Assert.Equal(0.5f, coverObject.transform.position.x, 2);
        Host.DragBy(coverObject, new Vector2(2f, 0f));
        Assert.True(coverObject.transform.position.x < 1f);
        Assert.True(MainScene.HelpOf<Level001Help>(level).GetValue("CoverRemoved"));

        // Lock and Unlock switch whether a portal can be reached; PlaySound01 sent to the level
        // plays the clip set on AnimationPlaySound.
        level.GetComponent<IndustrialController>().Lock();
        Assert.False(Host.Reachable(Find(level, "LeftPortal")));
        level.GetComponent<IndustrialController>().Unlock();
        Assert.True(Host.Reachable(Find(level, "LeftPortal")));
        level.SendMessage("PlaySound01");
        Assert.True(Played(sounds.sound01));
    }

    [Fact]
    public void G16_SpaceWritesAScreenshot()
    {
        // Any earlier Screenshots folder is removed so the first step, with no key pressed, is
        // seen to write nothing.
        GameObject shooter = MainScene.Obj("Shooter", scene.root, typeof(ScreenShotter));
        if (Directory.Exists("Screenshots")) Directory.Delete("Screenshots", true);
        Host.Step();
        Assert.False(Directory.Exists("Screenshots"));
        // After space is pressed, one step writes a single file named Screenshot, 18 digits and
        // .png; the stub writes a blank placeholder image there.
        Host.PressKey("space");
        Host.Step();
        string shot = Path.GetFileName(Directory.GetFiles("Screenshots").Single());
        Assert.Matches(@"^Screenshot\d{18}\.png$", shot);
        Object.Destroy(shooter);
    }

    [Fact]
    public void G17_CameraKeepsTheDesignShape()
    {
        // Screen's fields are static, so the tall 1080 by 2340 size is put back to the stub's 480
        // by 800 defaults in finally, even when an assertion fails.
        Screen.width = 1080;
        Screen.height = 2340;
        try
        {
            GameObject camera = new GameObject("Tall Camera", typeof(Camera), typeof(StretchCamera));
            Matrix4x4 m = camera.GetComponent<Camera>().projectionMatrix;
            Object.Destroy(camera);
            // In an orthographic projection m11 is one over the half-height and m00 one over
            // half-height times aspect; 0.25 and 800/(4 × 480) both fit a half-height of 4 at the
            // 480:800 design aspect rather than the screen's.
            Assert.Equal(800f / (4f * 480f), m.m00, 4);
            Assert.Equal(0.25f, m.m11, 4);
        }
        finally
        {
            Screen.width = 480;
            Screen.height = 800;
        }
    }
}
