/*
 * Checks game-wide rules: saved level states after completion, the ad and rate-us schedules by
 * level id, which dialog an overlay tap closes, and how an ExtendedEntity combines and is used.
 * Each test inherits GameTest, so it starts from the menu with nothing saved and fails if errors
 * were logged.
 */
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the game-wide jobs rest on.</summary>
public class RuleTests : GameTest
{

    [Fact]
    public void CompleteLevelNeverLowersACompletedNextLevel()
    {
        // Level 2 is already completed, so neither completing level 1 nor opening the next level
        // may downgrade it to opened.
        PlayerPrefs.SetInt("LEVEL002_STATE", LevelButton.STATE_COMPLETED);
        LevelController level = Load(scene.level1Prefab);
        // Opening the doors is what completes the level.
        level.roomAnimator.SendMessage("SetDoorsOpened");
        Assert.Equal(LevelButton.STATE_COMPLETED, PlayerPrefs.GetInt("LEVEL002_STATE"));
        GM.OpenLevel();
        Assert.Equal(LevelButton.STATE_COMPLETED, PlayerPrefs.GetInt("LEVEL002_STATE"));
    }

    [Fact]
    public void AdScheduleSkipsLevelFourThoughDivisibleByFour()
    {
        // Level 4 has no next level or help; no ad may be requested even though 4 is divisible by
        // 4.
        Load(MainScene.NewLevel(4, null, null));
        Assert.Empty(Appodeal.Requests);
    }

    [Fact]
    public void RateLevelDefaultsToTwentyFourUntilSaved()
    {
        Load(MainScene.NewLevel(24, null, null));
        Assert.True(Triggered(GM.rateUsDialog.transform, "Show"));
        GM.RateLater();
        // With nothing saved, the prompt appears at level 24, and RateLater is expected to move it
        // to 34.
        Assert.Equal(34, PlayerPrefs.GetInt("RateOnLevel"));
    }

    [Fact]
    public void OverlayClosesTheFirstShownDialogOnlyOnceItsAnimationEnds()
    {
        Animator pause = GM.pauseDialog.GetComponent<Animator>(), help = GM.helpDialog.GetComponent<Animator>();
        Animator last = GM.lastLevelDialog.GetComponent<Animator>();
        // The pause dialog is still appearing, not shown, so the first tap must skip it and close
        // help.
        pause.Play("PauseDialogAppear");
        help.Play("PauseDialogShow");
        last.Play("PauseDialogShow");
        Tap(scene.overlay);
        Assert.True(Triggered(help, "Hide"));
        Assert.False(Triggered(last, "Hide") || Triggered(pause, "Hide"));
        // Help has finished hiding, so the next tap moves on to the now shown pause dialog.
        help.Play("PauseDialogHide");
        pause.Play("PauseDialogShow");
        Tap(scene.overlay);
        Assert.True(Triggered(pause, "Hide"));
        Assert.False(Triggered(last, "Hide"));
        pause.Play("PauseDialogHide");
        GM.miniAchivementDialogAnimator.Play("PauseDialogShow");
        Tap(scene.overlay);
        Assert.True(Triggered(GM.miniAchivementDialogAnimator, "Hide"));
        // An empty state leaves the mini dialog not showing, so the last-level dialog is closed
        // next.
        GM.miniAchivementDialogAnimator.Play("");
        Tap(scene.overlay);
        Assert.True(Triggered(last, "Hide"));
        last.Play("");
    }

    [Fact]
    public void ExtendedEntityCombinesWithAnyPartnerAndUsesItsResult()
    {
        LevelController prefab = MainScene.NewLevel(3, null, null);
        ExtendedEntity tool = MainScene.LevelObj("Tool", prefab.gameObject, typeof(ExtendedEntity)).GetComponent<ExtendedEntity>();
        Entity a = MainScene.LevelObj("A", prefab.gameObject, typeof(Entity)).GetComponent<Entity>();
        Entity b = MainScene.LevelObj("B", prefab.gameObject, typeof(Entity)).GetComponent<Entity>();
        Entity result = MainScene.LevelObj("Result", prefab.gameObject, typeof(Entity)).GetComponent<Entity>();
        Entity used = MainScene.LevelObj("Used", prefab.gameObject, typeof(Entity)).GetComponent<Entity>();
        // The leading null is skipped: a null partner never matches, and the first non-null entry,
        // A, is the partner reported.
        tool.combineWithEntities = new Entity[] { null, a, b };
        tool.combineResult = result;
        tool.usageResult = used;
        LevelController level = Load(prefab);
        // Loading copies the prefab, so each part is looked up again in the loaded level.
        tool = Find<ExtendedEntity>(level, "Tool");
        b = Find<Entity>(level, "B");
        result = Find<Entity>(level, "Result");
        used = Find<Entity>(level, "Used");
        Assert.False(tool.EqualsCombineWith(null));
        Assert.Same(Find<Entity>(level, "A"), tool.GetCombineWith());
        Pick(tool);
        tool.Use();
        // A frame passes so the usage result reaches the inventory.
        Host.Step();
        Assert.True(Has(used));
        Pick(b);
        Select(tool);
        Tap(CellOf(b).gameObject);
        // Unity's equality reports destroyed objects as null: combining consumes both items.
        Assert.True(tool == null && b == null);
        Assert.True(Has(result));
    }
}
