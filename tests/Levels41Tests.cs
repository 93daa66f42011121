/*
 * Each test builds one level's objects with the Build helpers on the controller from Level(n),
 * wires their fields, hides what must start hidden and calls Load. Kept references are then reread
 * through In. The test plays the solution through Pick, UseOn, Tap, Host drags and Host.Run,
 * calling named handlers directly with SendMessage. Assertions check animator triggers, inventory,
 * colliders, positions and Opened, usually after one step that should change nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;
using static Play;

/// <summary>Levels 41 to 50, each played through its solution and one harmless wrong move.</summary>
public class Levels41Tests : GameTest
{
    [Fact]
    public void L41_AxeOnBothPlanks()
    {
        LevelController p = Level(41);
        Level041Axe axe = Add<Level041Axe>(p, "AxeView");
        Animator axeAnimator = axe.gameObject.AddComponent<Animator>();
        // Level041Controller is added to the level controller's own object and linked back to it.
        axe.controller = p.gameObject.AddComponent<Level041Controller>();
        axe.controller.controller = p;
        Entity item = Add<Entity>(p, "Axe");
        // Both planks share the one Axe item and the axe view's animator, and differ only in their
        // trigger names, Hit01 and Hit02.
        foreach (string n in new[] { "01", "02" })
        {
            Level041Plank plank = Add<Level041Plank>(p, "Plank" + n);
            plank.axeEntity = item;
            plank.trigger = "Hit" + n;
            plank.axeAnimator = axeAnimator;
        }
        axe.plank01Animator = p.transform.Find("Plank01").gameObject.AddComponent<Animator>();
        axe.plank02Animator = p.transform.Find("Plank02").gameObject.AddComponent<Animator>();
        LevelController level = Load(p);
        axe = In(level, axe);
        item = In(level, item);

        // Tapping Plank01 with no item is the misstep.
        Tap(Find(level, "Plank01"));
        Pick(item);
        UseOn(item, Find(level, "Plank01"));
        UseOn(item, Find(level, "Plank02"));
        // The triggers are expected in use order. The axe stays in the inventory, and Plank01's
        // collider is disabled after its hit.
        Assert.Equal(new[] { "Hit01", "Hit02" }, axe.GetComponent<Animator>().triggers);
        Assert.True(Has(item) && !Find<Collider2D>(level, "Plank01").enabled);
        // The level opens only after both DestroyPlank messages; the second also triggers Destroy
        // on Plank02's animator.
        axe.SendMessage("DestroyPlank01");
        Assert.False(Opened(level));
        axe.SendMessage("DestroyPlank02");
        Assert.True(Opened(level) && Triggered(axe.plank02Animator, "Destroy"));
    }

    [Fact]
    public void L42_DroidToTheGreenLight()
    {
        LevelController p = Level(42);
        Level042Droid droid = Add<Level042Droid>(p, "Droid");
        droid.greenLight = Add(p, "GreenLight");
        droid.elevatorCollider = Add(p, "ElevatorDoor").GetComponent<Collider2D>();
        // The elevator door's collider starts disabled; reaching the green light is expected to
        // enable it.
        droid.elevatorCollider.enabled = false;
        droid.levelController = p;
        droid.drons = new[] { Add<Level042Dron>(p, "Dron") };
        droid.drons[0].ray = Add(p, "Ray");
        LevelController level = Load(p);
        droid = In(level, droid);
        Vector3 start = droid.transform.position;

        // The drag is expected to move the droid by exactly the dragged offset.
        Host.DragBy(droid.gameObject, new Vector2(1f, 0.5f));
        Assert.Equal(start + new Vector3(1f, 0.5f, 0f), droid.transform.position);
        // Touching the drone's ray disables the droid's collider. After 1.1 the droid is expected
        // back at its start with the collider enabled and the level still closed.
        droid.SendMessage("OnTriggerEnter2D", droid.drons[0].ray.GetComponent<Collider2D>());
        Assert.False(droid.GetComponent<Collider2D>().enabled);
        Host.Run(1.1f);
        Assert.Equal(start, droid.transform.position);
        Assert.True(droid.GetComponent<Collider2D>().enabled && !Opened(level));
        // Reaching the green light opens the level, enables the elevator collider and hides the
        // ray.
        droid.SendMessage("OnTriggerEnter2D", droid.greenLight.GetComponent<Collider2D>());
        Assert.True(Opened(level) && droid.elevatorCollider.enabled && !droid.drons[0].ray.activeSelf);
    }

    [Fact]
    public void L43_ScrewdriverBoxTubeAndDoors()
    {
        LevelController p = Level(43);
        Level043Box box = Add<Level043Box>(p, "Box");
        box.gameObject.AddComponent<Animator>();
        box.screwdriverEntity = Add<Entity>(p, "Screwdriver");
        box.tubeAnimator = Add(p, "Tube").AddComponent<Animator>();
        Entity scrap = Add<Entity>(p, "Scrap");
        box.scrapCollider = scrap.GetComponent<Collider2D>();
        // The scrap's collider starts disabled, so picking it up fails until the tube has been
        // opened.
        box.scrapCollider.enabled = false;
        Level043Doors doors = Add<Level043Doors>(p, "Doors");
        doors.screwEntity = scrap;
        doors.screwViewAnimator = Add<Level043Scrap>(p, "ScrewView").gameObject.AddComponent<Animator>();
        doors.screwViewAnimator.GetComponent<Level043Scrap>().levelController = p;
        LevelController level = Load(p);
        box = In(level, box);
        doors = In(level, doors);
        Animator animator = box.GetComponent<Animator>();

        // Tapping the box before using the screwdriver is the misstep.
        Tap(box.gameObject);
        Pick(box.screwdriverEntity);
        UseOn(box.screwdriverEntity, box.gameObject);
        Assert.True(Triggered(box, "Open") && !Has(box.screwdriverEntity));
        // PauseAnimation sets the animator speed to 0. The next tap on the box restores speed 1
        // and disables the box's collider.
        box.SendMessage("PauseAnimation");
        Assert.Equal(0f, animator.speed);
        Tap(box.gameObject);
        Assert.True(animator.speed == 1f && !box.GetComponent<Collider2D>().enabled);
        // The screw is expected to stay unpickable until OpenTube triggers the tube's Open.
        Pick(doors.screwEntity);
        Assert.False(Has(doors.screwEntity));
        box.SendMessage("OpenTube");
        Assert.True(Triggered(box.tubeAnimator, "Open"));
        Pick(doors.screwEntity);
        UseOn(doors.screwEntity, doors.gameObject);
        Assert.True(Triggered(doors.screwViewAnimator, "Break"));
        doors.screwViewAnimator.SendMessage("OpenDoors");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L44_KeypadButtonsSpellTheCode()
    {
        LevelController p = Level(44);
        Level044Controller code = p.gameObject.AddComponent<Level044Controller>();
        // The keypad has keys 1 to 4 and the valid password "314".
        code.validPassword = "314";
        code.errorSound = new AudioClip("Error");
        foreach (char c in "1234") Add<Level044Button>(p, "Key" + c).value = c.ToString();
        LevelController level = Load(p);
        System.Action<string> press = keys => { foreach (char c in keys) Tap(Find(level, "Key" + c)); };

        // Pressing 3 then 2 is expected to play the error sound; pressing 3, 1, 4 afterwards opens
        // the level.
        press("32");
        Assert.True(Played(code.errorSound));
        press("314");
        Assert.True(Opened(level));
        // Host.Played is cleared so that the next check sees only new sounds. After opening,
        // pressing 2 plays no error and OpenDoors remains a single trigger.
        Host.Played.Clear();
        press("2");
        Assert.False(Played(code.errorSound));
        Assert.Single(level.roomAnimator.triggers, "OpenDoors");
    }

    [Fact]
    public void L45_OneStrokeGrid()
    {
        LevelController p = Level(45);
        Level045Controller opener = Add<Level045Controller>(p, "Opener");
        Level045Field field = Add<Level045Field>(p, "Field");
        opener.miniGame = field.gameObject;
        field.controller = p;
        // The field gets four state sprites, 25 cells and four arrow controls whose direction
        // values 0 to 3 match Up, Down, Left and Right.
        field.sprites = Enumerable.Range(0, 4).Select(i => new Sprite("State" + i)).ToArray();
        field.cells = Enumerable.Range(0, 25).Select(i => Add<Level045Cell>(field, "Cell" + i)).ToArray();
        foreach (Level045Cell cell in field.cells) cell.field = field;
        field.controls = Add(field, "Controls");
        GameObject[] arrows = new[] { "Up", "Down", "Left", "Right" }.Select(n => Add<Level045Control>(field.controls.transform, n).gameObject).ToArray();
        for (int d = 0; d < 4; d++)
        {
            arrows[d].GetComponent<Level045Control>().direction = d;
            arrows[d].GetComponent<Level045Control>().field = field;
        }
        field.controlUp = arrows[0];
        field.controlDown = arrows[1];
        field.controlLeft = arrows[2];
        field.controlRight = arrows[3];
        // The field starts at zero scale and inactive until the opener is tapped.
        field.transform.localScale = Vector3.zero;
        field.gameObject.SetActive(false);
        LevelController level = Load(p);
        field = In(level, field);
        // moves maps U, D and L to their arrows, and any other letter to Right.
        System.Action<string> moves = m => { foreach (char c in m) Tap(field.controls.transform.Find(c == 'U' ? "Up" : c == 'D' ? "Down" : c == 'L' ? "Left" : "Right").gameObject); };

        Tap(Find(level, "Opener"));
        Host.Run(0.6f);
        // After opening, cell 6 is expected to show sprite 1.
        Assert.Same(field.sprites[1], field.cells[6].GetComponent<SpriteRenderer>().sprite);
        // Tapping cell 6 leaves the controls hidden.
        Tap(field.cells[6].gameObject);
        Assert.False(field.controls.activeSelf);
        // Starting at cell 15, the moves Up, Right, Down, Left are expected to leave cells 15 and
        // 0 in state 0.
        Tap(field.cells[15].gameObject);
        moves("URDL");
        Assert.Equal(0, field.cells[15].GetState());
        Assert.Equal(0, field.cells[0].GetState());
        // Starting at cell 1, the Up and Down arrows are expected hidden and the Left arrow shown.
        Tap(field.cells[1].gameObject);
        Assert.True(!field.controlUp.activeSelf && !field.controlDown.activeSelf && field.controlLeft.activeSelf);
        // After nine moves, cell 11 is in state 3, but the level opens only after a further 0.9.
        moves("LDRURULDL");
        Assert.Equal(3, field.cells[11].GetState());
        Assert.False(Opened(level));
        Host.Run(0.9f);
        Assert.True(Opened(level));
    }

    [Fact]
    public void L46_ScrollTip()
    {
        LevelController p = Level(46);
        Level046Scroll scroll = Add<Level046Scroll>(p, "Scroll");
        scroll.tip = Add<Level046Tip>(p, "Tip").gameObject;
        // The tip starts at zero scale. Tapping the scroll grows it to one within 0.6, and tapping
        // the tip shrinks it back.
        scroll.tip.transform.localScale = Vector3.zero;
        LevelController level = Load(p);
        Transform tip = Find(level, "Tip").transform;

        Tap(Find(level, "Scroll"));
        Host.Run(0.6f);
        Assert.Equal(Vector3.one, tip.localScale);
        Tap(tip.gameObject);
        Host.Run(0.6f);
        Assert.Equal(Vector3.zero, tip.localScale);
    }

    [Fact]
    public void L47_ValveCoverPumpAndLever()
    {
        LevelController p = Level(47);
        GameObject water = Add(p, "Water");
        Level047Valve valve = Add<Level047Valve>(p, "Valve");
        // The valve, cover and lever all share one water object.
        valve.water = water;
        Level047Cover cover = Add<Level047Cover>(p, "Cover");
        valve.coverCollider = cover.GetComponent<Collider2D>();
        cover.leftBounce = -1f;
        cover.rightBounce = 2f;
        cover.water = water;
        Level047PumpStand stand = Add<Level047PumpStand>(p, "Stand");
        stand.pumpBodyEntity = Add<Entity>(p, "PumpBody");
        stand.pumpLeverEntity = Add<Entity>(p, "PumpLever");
        stand.keyEntity = Add<Entity>(p, "Key");
        cover.pumpCollider = stand.pumpBodyEntity.GetComponent<Collider2D>();
        cover.keyCollider = stand.keyEntity.GetComponent<Collider2D>();
        stand.pumpBodyAnimator = Add(p, "BodyView").AddComponent<Animator>();
        stand.pumpLeverAnimator = Add(p, "LeverView").AddComponent<Animator>();
        stand.keyAnimator = Add(p, "KeyView").AddComponent<Animator>();
        Level047Lever lever = stand.leverController = Add<Level047Lever>(p, "Lever");
        lever.gameObject.AddComponent<Animator>();
        lever.water = water;
        lever.controller = p;
        // The cover, pump body and key colliders start disabled and are enabled step by step.
        foreach (Collider2D c in new[] { valve.coverCollider, cover.pumpCollider, cover.keyCollider }) c.enabled = false;
        LevelController level = Load(p);
        valve = In(level, valve);
        stand = In(level, stand);
        Vector2 center = Host.WorldToScreen(valve.gameObject);

        // The drag has 153 points at 5-degree steps, counter-clockwise, 100 units from the valve's
        // centre, which covers 0 to 760 degrees, just over two turns.
        Host.Drag(valve.gameObject, Enumerable.Range(0, 153).Select(k => center + new Vector2(Mathf.Cos(k * 5f * Mathf.Deg2Rad), Mathf.Sin(k * 5f * Mathf.Deg2Rad)) * 100f).ToArray());
        Assert.True(!valve.enabled && Find<Collider2D>(level, "Cover").enabled);
        // After 2.1, the water is expected at local y -3.
        Host.Run(2.1f);
        Assert.Equal(-3f, valve.water.transform.localPosition.y, 3);
        // Dragging the cover by 1.6 is expected to enable the pump body and key colliders.
        Host.DragBy(Find(level, "Cover"), new Vector2(1.6f, 0f));
        Assert.True(stand.pumpBodyEntity.GetComponent<Collider2D>().enabled && stand.keyEntity.GetComponent<Collider2D>().enabled);
        foreach (Entity part in new[] { stand.pumpBodyEntity, stand.pumpLeverEntity, stand.keyEntity }) Pick(part);
        // Using the key or lever on the stand before the body is the misstep; both stay in the
        // inventory.
        UseOn(stand.keyEntity, stand.gameObject);
        UseOn(stand.pumpLeverEntity, stand.gameObject);
        Assert.True(Has(stand.keyEntity) && Has(stand.pumpLeverEntity));
        // With the body placed first, the lever and key follow. This activates the lever and
        // triggers Fix on the key view.
        foreach (Entity part in new[] { stand.pumpBodyEntity, stand.pumpLeverEntity, stand.keyEntity }) UseOn(part, stand.gameObject);
        Assert.True(stand.leverController.activated && Triggered(stand.keyAnimator, "Fix"));
        Tap(stand.leverController.gameObject);
        Assert.True(Triggered(stand.leverController, "Push"));
        // Two MoveWater messages are sent, and the level opens only after a further 1.1.
        stand.leverController.SendMessage("MoveWater");
        stand.leverController.SendMessage("MoveWater");
        Assert.False(Opened(level));
        Host.Run(1.1f);
        Assert.True(Opened(level));
    }

    [Fact]
    public void L48_WindowPlankSawAndHole()
    {
        LevelController p = Level(48);
        Level048Window window = Add<Level048Window>(p, "Window");
        window.windowOpened = Add(p, "WindowOpened");
        // The opened window sprite starts transparent; tapping the window is expected to make it
        // opaque and disable the window's collider.
        window.windowOpened.GetComponent<SpriteRenderer>().color = Color.clear;
        Level048LongPlank plank = Add<Level048LongPlank>(p, "LongPlank");
        // The long plank starts at x 3 within bounds of 0.5 and 5.5.
        plank.transform.localPosition = new Vector3(3f, 0f, 0f);
        plank.leftBounce = 0.5f;
        plank.rightBounce = 5.5f;
        plank.sawEntity = Add<Entity>(p, "Saw");
        Level048Saw saw = Add<Level048Saw>(p, "SawView");
        plank.sawViewAnimator = saw.gameObject.AddComponent<Animator>();
        saw.longPlank = plank.gameObject;
        saw.plank00Animator = Add(p, "Plank00").AddComponent<Animator>();
        saw.plank01Animator = Add(p, "Plank01").AddComponent<Animator>();
        Level048Hole hole = saw.hole = Add<Level048Hole>(p, "Hole");
        hole.sawEntity = Add<Entity>(p, "HoleItem");
        Level048FinalPlank final = Add<Level048FinalPlank>(p, "FinalPlank");
        hole.plankViewAnimator = final.gameObject.AddComponent<Animator>();
        final.controller = p;
        LevelController level = Load(p);
        window = In(level, window);
        plank = In(level, plank);
        hole = In(level, hole);

        Tap(window.gameObject);
        Host.Run(0.6f);
        Assert.True(window.windowOpened.GetComponent<SpriteRenderer>().color.a == 1f && !window.GetComponent<Collider2D>().enabled);
        Pick(plank.sawEntity);
        Pick(hole.sawEntity);
        // Sawing the plank where it lies and using the hole item early are the missteps; both
        // items are kept.
        UseOn(plank.sawEntity, plank.gameObject);
        UseOn(hole.sawEntity, hole.gameObject);
        Assert.True(Has(plank.sawEntity) && Has(hole.sawEntity));
        // Dragging the plank left by 2 is expected to leave it below x 1.5, after which the saw
        // triggers Destroy and disables the plank's collider.
        Host.DragBy(plank.gameObject, new Vector2(-2f, 0f));
        Assert.True(plank.transform.position.x < 1.5f);
        UseOn(plank.sawEntity, plank.gameObject);
        Assert.True(Triggered(plank.sawViewAnimator, "Destroy") && !plank.GetComponent<Collider2D>().enabled);
        // DestroyPlank is expected to set readyToPlace. The hole item then triggers Place, and
        // OnPlace opens the level.
        plank.sawViewAnimator.SendMessage("DestroyPlank");
        Assert.True(hole.readyToPlace);
        UseOn(hole.sawEntity, hole.gameObject);
        Assert.True(Triggered(hole.plankViewAnimator, "Place"));
        hole.plankViewAnimator.SendMessage("OnPlace");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L49_CogsIntoTheBoxAndOntoTheShafts()
    {
        LevelController p = Level(49);
        Level049Box box = Add<Level049Box>(p, "Box");
        box.boxOpened = Add(p, "BoxOpened");
        Level049Field field = Add<Level049Field>(p, "Field");
        box.field = field.gameObject;
        field.controller = p;
        // Three floor cogs lie at local y -2, each referring to the box.
        for (int i = 0; i < 3; i++)
        {
            Level049CogOnFloor floorCog = Add<Level049CogOnFloor>(p, "FloorCog" + i);
            floorCog.box = box;
            floorCog.transform.localPosition = new Vector3(i, -2f, 0f);
        }
        field.shafts = new Level049Shaft[2];
        // Shaft i requires size i + 1 and Cog i has size 2 - i. Cog0 (size 2) therefore belongs on
        // Shaft1, and Cog1 (size 1) on Shaft0.
        for (int i = 0; i < 2; i++)
        {
            Level049Shaft shaft = field.shafts[i] = Add<Level049Shaft>(field, "Shaft" + i);
            shaft.transform.localPosition = new Vector3(i, 1f, 0f);
            shaft.requiredSize = i + 1;
            shaft.rotateBy = 90f;
            Level049Cog cog = Add<Level049Cog>(field, "Cog" + i);
            cog.transform.localPosition = new Vector3(i, -1f, 0f);
            cog.size = 2 - i;
            cog.field = field;
        }
        // The field starts at zero scale and inactive.
        field.transform.localScale = Vector3.zero;
        field.gameObject.SetActive(false);
        LevelController level = Load(p);
        field = In(level, field);
        GameObject[] floor = Enumerable.Range(0, 3).Select(i => Find(level, "FloorCog" + i)).ToArray();
        GameObject cogA = Find(field, "Cog0"), cogB = Find(field, "Cog1");

        // Tapping a floor cog before the box is the misstep, and the cog stays.
        Tap(floor[0]);
        Host.Run(1f);
        Assert.True(floor[0].activeSelf);
        Tap(Find(level, "Box"));
        foreach (GameObject cog in floor) Tap(cog);
        Host.Run(1f);
        // After the box is tapped, the three floor cogs are collected and the field appears.
        Assert.False(floor[0].activeSelf);
        Assert.True(field.gameObject.activeSelf);
        Host.Run(1f);
        // Dragging Cog0 right by 1.5 onto no shaft is expected to return it to (0, -1).
        Host.DragBy(cogA, new Vector2(1.5f, 0f));
        Assert.Equal(new Vector3(0f, -1f, 0f), cogA.transform.localPosition);
        Host.DragBy(cogA, new Vector2(0f, 2.1f));
        Vector3 startB = cogB.transform.position;
        // Cog0 has been dragged onto Shaft0. Dropping Cog1 there puts Cog1 on Shaft0 and moves
        // Cog0 to Cog1's starting position.
        Host.DragBy(cogB, new Vector2(-1f, 2f));
        Assert.Same(cogB.GetComponent<Level049Cog>(), field.shafts[0].GetCog());
        Assert.Equal(startB, cogA.transform.position);
        // Further drags swap the cogs again until Cog0 ends on Shaft1 and Cog1 on Shaft0. Every
        // shaft then holds its required cog and Cog0's collider is disabled.
        Host.DragBy(cogB, new Vector2(1f, 0f));
        Host.DragBy(cogA, new Vector2(-1f, 2f));
        Assert.Same(cogA.GetComponent<Level049Cog>(), field.shafts[0].GetCog());
        Host.DragBy(cogB, new Vector2(-1f, 0f));
        Assert.Equal(field.shafts[1].transform.position, cogA.transform.position);
        Assert.True(field.shafts.All(s => s.IsRequiredCogPlaced()) && !cogA.GetComponent<Collider2D>().enabled);
        // After 5.1, the level is opened and the field hidden.
        Host.Run(5.1f);
        Assert.True(Opened(level) && !field.gameObject.activeSelf);
    }

    [Fact]
    public void L50_BoardAndTip()
    {
        LevelController p = Level(50);
        Add<Level050Board>(p, "Board").gameObject.AddComponent<Animator>();
        Add<Level050Tip>(p, "Tip").tipAnimator = Add(p, "TipView").AddComponent<Animator>();
        LevelController level = Load(p);

        // Each object is tapped twice, yet only one Move and one Show trigger are expected.
        foreach (string n in new[] { "Board", "Board", "Tip", "Tip" }) Tap(Find(level, n));
        Assert.Single(Find<Animator>(level, "Board").triggers, "Move");
        Assert.Single(Find<Animator>(level, "TipView").triggers, "Show");
    }
}
