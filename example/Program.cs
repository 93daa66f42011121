/*
 * Plays a scripted session against the scene MainScene.Build returns. It resets saved progress,
 * completes level 1, rides the elevator to level 2 and solves it with the carpet, key and lock,
 * then pauses, switches language and opens the level select, printing state after each step. Each
 * step acts on the level or menu that the previous step left current, so they cannot be reordered
 * freely.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the main scene, wakes it and plays a short session through the engine stand-in's
/// frame and input calls, printing what a player would see.
/// </summary>
public static class Program
{
    private static MainScene scene;

    public static void Main(string[] args)
    {
        // Progress is saved to a file in the temp folder. Deleting it first makes every run begin
        // as a first start, so LEVEL001_STATE is read before anything is played.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "escape-room-example.prefs");
        if (File.Exists(PlayerPrefs.FilePath)) File.Delete(PlayerPrefs.FilePath);
        scene = MainScene.Build();
        GameManager gm = scene.gameManager;

        Say("First start");
        Show("menu", gm.continueButtonText.text + " | " + gm.levelsButtonText.text + " | " + gm.exitButtonText.text);
        Show("LEVEL001_STATE", PlayerPrefs.GetInt("LEVEL001_STATE").ToString());
        // This lists the calls recorded by the Appodeal client since the scene woke, joined with
        // commas.
        Show("ad service asked", string.Join(", ", AppodealAds.Unity.Api.Appodeal.Requests));

        Say("Continue");
        gm.ContinueGame();
        // Host.Run lets 1.2 seconds of frames pass before the inventory's level name is read.
        Host.Run(1.2f);
        Show("inventory", gm.inventoryController.levelName.text);
        Show("menu shown", gm.menu.activeSelf.ToString());

        Say("Level 1: tap the button");
        LevelController level = gm.GetCurrentLevel();
        level.transform.Find("Button").GetComponent<Level001Button>().OpenDoors();
        Show("room animator", string.Join(", ", level.roomAnimator.triggers));
        Say("The doors' animation ends (event SetDoorsOpened)");
        // Sending SetDoorsOpened by hand does what the end of the doors' animation would do; the
        // two level states are then read from PlayerPrefs.
        level.roomAnimator.gameObject.SendMessage("SetDoorsOpened");
        Show("LEVEL001_STATE", PlayerPrefs.GetInt("LEVEL001_STATE") + " (completed)");
        Show("LEVEL002_STATE", PlayerPrefs.GetInt("LEVEL002_STATE") + " (opened)");

        Say("Tap the elevator");
        Host.Tap(level.transform.Find("Elevator").gameObject);
        Host.Run(1.2f);
        // The level is fetched again because tapping the elevator moved the game to the next
        // level.
        level = gm.GetCurrentLevel();
        Show("inventory", gm.inventoryController.levelName.text);

        Say("Level 2: drag the carpet, pick the key, use it on the lock");
        GameObject carpet = level.transform.Find("Carpet").gameObject;
        Host.DragBy(carpet, new Vector2(2.4f, 0f));
        Show("carpet x", carpet.transform.position.x.ToString("F2"));
        GameObject key = level.transform.Find("Key").gameObject;
        Host.Tap(key);
        Host.Run(1f);
        // cells[0] is the first cell MainScene created, so it is the one checked for the picked
        // key.
        Cell cell = gm.inventoryController.cells[0];
        Show("first cell holds", cell.isEmpty() ? "nothing" : cell.GetEntity().name);
        Host.Tap(cell.gameObject);
        Show("cell selected", cell.GetToggle().isOn.ToString());
        Host.Tap(level.transform.Find("Lock").gameObject);
        Show("level animator", string.Join(", ", level.GetComponent<Animator>().triggers));
        Show("first cell holds", cell.isEmpty() ? "nothing" : cell.GetEntity().name);

        Say("Pause");
        gm.ShowPauseDialog();
        Host.Run(0.3f);
        Show("pause dialog", gm.pauseDialogTitleText.text + ": " + gm.pauseDialogSoundsText.text + ", " + gm.pauseDialogMusicText.text);

        Say("Switch the language");
        gm.ChangeLanguage();
        Show("pause dialog", gm.pauseDialogTitleText.text + ": " + gm.pauseDialogSoundsText.text + ", " + gm.pauseDialogMusicText.text);
        Show("menu", gm.continueButtonText.text + " | " + gm.levelsButtonText.text + " | " + gm.exitButtonText.text);
        gm.HidePauseDialog();

        Say("Main menu, level select");
        gm.ShowMainMenu();
        Host.Run(1.2f);
        scene.menuController.ShowLevelsSubmenu();
        Host.Run(1f);
        Show("levels title", gm.levelsDialogTitleText.text);
        // Prints one line per level button: its label, or --- when the label is hidden, any active
        // locks, and its state. The third button has no level prefab.
        foreach (LevelButton b in scene.levelButtons)
            Show(b.name, (b.label.gameObject.activeSelf ? b.label.text : "---") +
                (b.bigLock.activeSelf ? ", big lock" : "") + (b.smallLock.activeSelf ? ", small lock" : "") +
                " (state " + b.state + ")");
    }

    private static void Say(string step) { Console.WriteLine(); Console.WriteLine("== " + step); }
    private static void Show(string what, string value) { Console.WriteLine("   " + what + ": " + value); }
}
