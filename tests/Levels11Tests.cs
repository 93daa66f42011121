/*
 * Builds each of levels 11 to 20 from an empty level with the Build helpers, filling every field
 * its level scripts read, then loads it and plays it through taps, drags, item use and timed runs
 * from Play and Host. Each test first makes at least one move the level should ignore and asserts
 * that nothing follows. It then plays the solution in order and checks the animator triggers,
 * active flags, positions, alphas or sounds that result, usually ending with the level opened. All
 * wiring happens on the built level before Load, and objects meant to start hidden are deactivated
 * before that call. After loading, the tests work only through the references returned by In and
 * Find for the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;
using static Play;

/// <summary>Levels 11 to 20, each played through its solution and one harmless wrong move.</summary>
public class Levels11Tests : GameTest
{
    /// <summary>
    /// Using the rag before the mask is worn must not trigger Clean. Two taps on the mask must
    /// record Wear once on the parts animator. The rag then cleans the puddle and leaves the
    /// inventory.
    /// </summary>
    [Fact]
    public void L11_MaskThenPuddle()
    {
        LevelController p = Level(11);
        Level011Mask mask = Add<Level011Mask>(p, "Mask");
        mask.partsAnimator = mask.gameObject.AddComponent<Animator>();
        mask.maskAnimator = Add(p, "MaskView").AddComponent<Animator>();
        Level011Puddle puddle = mask.puddleController = Add<Level011Puddle>(p, "Puddle");
        puddle.requiredEntity = Add<Entity>(p, "Rag");
        puddle.levelController = p;
        puddle.puddleAnimator = puddle.gameObject.AddComponent<Animator>();
        LevelController level = Load(p);
        puddle = In(level, puddle);
        mask = In(level, mask);

        Pick(puddle.requiredEntity);
        UseOn(puddle.requiredEntity, puddle.gameObject);
        Assert.False(Triggered(puddle, "Clean"));
        Tap(mask.gameObject);
        Tap(mask.gameObject);
        Assert.Single(mask.partsAnimator.triggers, "Wear");
        Assert.True(Triggered(mask.maskAnimator, "Wear"));
        UseOn(puddle.requiredEntity, puddle.gameObject);
        Assert.True(Triggered(puddle, "Clean") && !Has(puddle.requiredEntity));
        // OpenDoors is sent straight to the puddle, and that message alone is expected to open the
        // level.
        puddle.SendMessage("OpenDoors");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L12_JugBreaksAndTheKeyUnlocks()
    {
        LevelController p = Level(12);
        Level012Jugful jug = Add<Level012Jugful>(p, "Jug");
        // With topBounce at 5, a 1-unit drag lets the jug settle back to its start within 0.6 s. A
        // 3-unit drag instead scales the shadow to 0.625 and breaks the jug once it has run.
        jug.topBounce = 5f;
        jug.controller = p;
        jug.shadowTransform = Add(p, "Shadow").transform;
        Level12BrokenJugful broken = Add<Level12BrokenJugful>(p, "Broken");
        jug.brokenJugful = broken.gameObject;
        // The broken jug and the key start inactive, so the break shows as the jug turning
        // inactive and both of them turning active.
        broken.gameObject.SetActive(false);
        broken.requiredEntity = Add<Entity>(p, "Mop");
        broken.mopAnimator = Add(p, "MopView").AddComponent<Animator>();
        broken.jugfulAnimator = broken.gameObject.AddComponent<Animator>();
        Level012Door door = Add<Level012Door>(p, "Door");
        door.requiredEntity = Add<Entity>(p, "Key");
        jug.key = door.requiredEntity.gameObject;
        jug.key.SetActive(false);
        Level012Key keyView = Add<Level012Key>(p, "KeyView");
        keyView.controller = p;
        door.keyAnimator = keyView.gameObject.AddComponent<Animator>();
        LevelController level = Load(p);
        jug = In(level, jug);
        broken = In(level, broken);
        door = In(level, door);
        Vector3 start = jug.transform.position;

        // This small drag is the harmless wrong move: the jug's position must be unchanged
        // afterwards.
        Host.DragBy(jug.gameObject, new Vector2(0f, 1f));
        Host.Run(0.6f);
        Assert.Equal(start, jug.transform.position);
        Host.DragBy(jug.gameObject, new Vector2(0f, 3f));
        Assert.Equal(0.625f, jug.shadowTransform.localScale.x, 2);
        Host.Run(0.6f);
        Assert.True(!jug.gameObject.activeSelf && broken.gameObject.activeSelf && jug.key.activeSelf);
        // After the break the shadow object itself is switched off, not just scaled to zero.
        Assert.False(jug.shadowTransform.gameObject.activeSelf);

        Pick(broken.requiredEntity);
        UseOn(broken.requiredEntity, broken.gameObject);
        Assert.True(Triggered(broken.mopAnimator, "Clean") && Triggered(broken, "Clean"));
        // Tapping the door with nothing in hand must not play Unlock. Only using the key does
        // that, and the key leaves the inventory.
        Tap(door.gameObject);
        Assert.False(Triggered(door.keyAnimator, "Unlock"));
        Pick(door.requiredEntity);
        UseOn(door.requiredEntity, door.gameObject);
        Assert.True(Triggered(door.keyAnimator, "Unlock") && !Has(door.requiredEntity));
        // OnDoorUnlocked is sent to the key view's animator object, and that message is expected
        // to open the level.
        door.keyAnimator.SendMessage("OnDoorUnlocked");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L13_KeypadCode()
    {
        LevelController p = Level(13);
        Level013Keyboard pad = Add<Level013Keyboard>(p, "Keypad");
        pad.levelController = p;
        LevelKeyboardController keys = pad.gameObject.AddComponent<LevelKeyboardController>();
        // The keypad is set to accept "731". The next two fields name the method and the component
        // the keyboard controller is expected to notify when that code is entered.
        keys.validPassword = "731";
        keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
        keys.onValidPasswordEnteredComponent = pad;
        LevelController level = Load(p);

        // Tapping the keypad must trigger Show on the shared scene keyboard.
        Tap(Find(level, "Keypad"));
        Assert.True(Triggered(scene.keyboard.transform, "Show"));
        // "730" differs from "731" only in its last digit. The keyboard text must read ERROR and
        // the level must stay closed.
        Type("730");
        Assert.Equal("ERROR", scene.keyboard.GetComponent<KeyboardController>().passwordText.text);
        Assert.False(Opened(level));
        Type("731");
        // The right code opens the level and hides the keyboard again.
        Assert.True(Opened(level) && Triggered(scene.keyboard.transform, "Hide"));
    }

    [Fact]
    public void L14_CheeseAndParrot()
    {
        LevelController p = Level(14);
        Level014Cheese cheese = Add<Level014Cheese>(p, "Cheese");
        cheese.cheeseAnimator = cheese.gameObject.AddComponent<Animator>();
        cheese.requiredEntity = Add<Entity>(p, "Knife");
        Level014Parrot parrot = Add<Level014Parrot>(p, "Parrot");
        parrot.gameObject.AddComponent<Animator>();
        parrot.requiredEntity = Add<Entity>(p, "Cracker");
        LevelController level = Load(p);
        cheese = In(level, cheese);
        parrot = In(level, parrot);

        Pick(cheese.requiredEntity);
        Pick(parrot.requiredEntity);
        // The knife used on the parrot is rejected, so Eat is not triggered.
        UseOn(cheese.requiredEntity, parrot.gameObject);
        Assert.False(Triggered(parrot, "Eat"));
        UseOn(cheese.requiredEntity, cheese.gameObject);
        UseOn(parrot.requiredEntity, parrot.gameObject);
        Assert.True(Triggered(cheese, "Crop") && Triggered(parrot, "Eat"));
        // Every inventory cell being empty shows that both the knife and the cracker were used up.
        Assert.True(scene.inventory.cells.All(c => c.isEmpty()));
    }

    [Fact]
    public void L15_WireTapesAndButton()
    {
        LevelController p = Level(15);
        // The level's own animator doubles as the tape animator for the left spot, so PlaceLeft is
        // checked on the level itself.
        p.gameObject.AddComponent<Animator>();
        Level015Wire wire = Add<Level015Wire>(p, "Wire");
        wire.wireAnimator = wire.gameObject.AddComponent<Animator>();
        wire.requiredEntity = Add<Entity>(p, "WireItem");
        Level015TapOnWire spot = Add<Level015TapOnWire>(p, "Spot");
        spot.requiredEntity = Add<Entity>(p, "Tape");
        // Position "Left" is what makes this spot trigger PlaceLeft rather than a right-hand
        // trigger.
        spot.position = "Left";
        spot.wireController = wire;
        spot.controller = p;
        spot.tapeAnimator = p.GetComponent<Animator>();
        Level015Tape tape = Add<Level015Tape>(p, "TapeView");
        tape.controller = p;
        Level015Button button = Add<Level015Button>(p, "Button");
        button.levelController = p;
        button.tapeLeft = tape.tapeLeft = Add(p, "TapeLeft").GetComponent<SpriteRenderer>();
        button.tapeRight = tape.tapeRight = Add(p, "TapeRight").GetComponent<SpriteRenderer>();
        // The button and the tape view share the same two renderers, and both start fully
        // transparent.
        tape.tapeLeft.color = tape.tapeRight.color = Color.clear;
        LevelController level = Load(p);
        wire = In(level, wire);
        spot = In(level, spot);
        tape = In(level, tape);

        Pick(wire.requiredEntity);
        Pick(spot.requiredEntity);
        // Taping the spot before the wire is placed must not trigger PlaceLeft.
        UseOn(spot.requiredEntity, spot.gameObject);
        Assert.False(Triggered(level, "PlaceLeft"));
        UseOn(wire.requiredEntity, wire.gameObject);
        // Placing the wire sets placed, triggers Place and turns off the wire's collider, so it
        // cannot be used again.
        Assert.True(wire.placed && Triggered(wire, "Place") && !wire.GetComponent<Collider2D>().enabled);
        UseOn(spot.requiredEntity, spot.gameObject);
        Assert.True(Triggered(level, "PlaceLeft"));
        // The button cannot be reached until Unlock is sent to the tape view.
        Assert.False(Host.Reachable(Find(level, "Button")));
        tape.SendMessage("Unlock");
        tape.SendMessage("ShowTapeLeft");
        // With only the left tape shown the button must not open the level. After the right tape
        // is shown, two taps must record a single OpenDoors.
        Tap(Find(level, "Button"));
        Assert.False(Opened(level));
        tape.SendMessage("ShowTapeRight");
        Tap(Find(level, "Button"));
        Tap(Find(level, "Button"));
        Assert.Single(level.roomAnimator.triggers, "OpenDoors");
    }

    [Fact]
    public void L16_FrostOvenFirewoodAndMatches()
    {
        LevelController p = Level(16);
        // The frost melts with an unfreezeTime of 1 s. Its collider must be on at start and off
        // after 0.5 s, and after 1.6 s in total its alpha must read 0.55.
        Add<Level016Froze>(p, "Frost").unfreezeTime = 1f;
        Level016OvenDoor door = Add<Level016OvenDoor>(p, "OvenDoor");
        door.doorOpened = Add(p, "OvenOpened");
        Level016OvenRegion oven = Add<Level016OvenRegion>(p, "Oven");
        door.ovenRegion = oven.gameObject;
        oven.firewoodView01 = Add(p, "Wood1View").AddComponent<Animator>();
        oven.firewoodView02 = Add(p, "Wood2View").AddComponent<Animator>();
        oven.firewood01 = Add<Entity>(p, "Wood1");
        oven.firewood02 = Add<Entity>(p, "Wood2");
        oven.matches = Add<Entity>(p, "Matches");
        oven.fire = Add(p, "Fire");
        oven.frozen = Add(p, "Frozen");
        oven.ice = Add(p, "Ice");
        oven.controller = p;
        // The opened oven door, the oven region and the fire all start inactive, so each can be
        // checked turning on later.
        foreach (GameObject hidden in new[] { door.doorOpened, oven.gameObject, oven.fire }) hidden.SetActive(false);
        LevelController level = Load(p);
        oven = In(level, oven);
        GameObject frost = Find(level, "Frost");

        Assert.True(frost.GetComponent<Collider2D>().enabled);
        Host.Run(0.5f);
        Assert.False(frost.GetComponent<Collider2D>().enabled);
        Host.Run(1.1f);
        Assert.Equal(0.55f, frost.GetComponent<SpriteRenderer>().color.a, 3);

        // Tapping the oven door activates the oven region at once. The door itself is inactive 1.1
        // s later.
        Tap(Find(level, "OvenDoor"));
        Assert.True(oven.gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.False(Find(level, "OvenDoor").activeSelf);
        foreach (Entity item in new[] { oven.firewood01, oven.firewood02, oven.matches }) Pick(item);
        // Matches used before any firewood must not light the fire.
        UseOn(oven.matches, oven.gameObject);
        Assert.False(oven.fire.activeSelf);
        // The two pieces of firewood are placed in reverse order and are still accepted. The
        // matches then light the fire and both views play Place.
        UseOn(oven.firewood02, oven.gameObject);
        UseOn(oven.firewood01, oven.gameObject);
        UseOn(oven.matches, oven.gameObject);
        Assert.True(oven.fire.activeSelf && Triggered(oven.firewoodView01, "Place") && Triggered(oven.firewoodView02, "Place"));
        // The level must still be closed at 3.8 s after lighting and open by 4.1 s, with the ice
        // faded to alpha 0.
        Host.Run(3.8f);
        Assert.False(Opened(level));
        Host.Run(0.3f);
        Assert.True(Opened(level));
        Assert.Equal(0f, oven.ice.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void L17_ArrowsTurnToTheirRotation()
    {
        LevelController p = Level(17);
        Level017Controller controller = p.gameObject.AddComponent<Level017Controller>();
        controller.arrows = new[] { Add<Level017Arrow>(p, "Arrow1"), Add<Level017Arrow>(p, "Arrow2") };
        // Both arrows must end at -30 degrees. The second starts at 30, so it needs two turns,
        // while the first starts at 0 and needs one.
        controller.arrows[0].validRotation = -30f;
        controller.arrows[1].validRotation = -30f;
        controller.arrows[1].transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        foreach (Level017Arrow arrow in controller.arrows) arrow.controller = controller;
        LevelController level = Load(p);
        GameObject first = Find(level, "Arrow1"), second = Find(level, "Arrow2");

        Tap(first);
        // Two taps with no time between them give a single 30-degree turn. The result is 330,
        // which is -30 as eulerAngles reports it in the 0 to 360 range, so a tap made during a
        // turn is ignored.
        Tap(first);
        Host.Run(0.4f);
        Assert.Equal(330f, first.transform.eulerAngles.z, 2);
        Tap(second);
        Host.Run(0.4f);
        // One tap turns the second arrow from 30 to 0. That is not yet its valid rotation, so the
        // level stays closed until a second turn brings it to 330.
        Assert.Equal(0f, second.transform.eulerAngles.z, 2);
        Assert.False(Opened(level));
        Tap(second);
        Host.Run(0.4f);
        Assert.True(Opened(level));
        // Once the level is open, a tap on the first arrow leaves it at 330.
        Tap(first);
        Host.Run(0.4f);
        Assert.Equal(330f, first.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void L18_HeatTheDoorKnockItAndBlowTheLock()
    {
        LevelController p = Level(18);
        Level018NormalDoor normal = Add<Level018NormalDoor>(p, "NormalDoor");
        normal.autogen = Add<Entity>(p, "Autogen");
        normal.autogenAnimator = Add(p, "AutogenView").AddComponent<Animator>();
        Level018HotDoor hot = Add<Level018HotDoor>(p, "HotDoor");
        normal.hotDoor = hot.gameObject;
        // The hot door starts inactive, and using the autogen on the normal door must activate it.
        hot.gameObject.SetActive(false);
        hot.requiredEntity = Add<Entity>(p, "Hammer");
        hot.animator = hot.gameObject.AddComponent<Animator>();
        hot.carpetScript = Add<Level002Carpet>(p, "Carpet");
        // The carpet script starts disabled and is expected to be enabled once the hot door is
        // knocked away.
        hot.carpetScript.enabled = false;
        Level018Lock doorLock = Add<Level018Lock>(p, "Lock");
        doorLock.detonator = Add<Entity>(p, "DetonatorItem");
        doorLock.tnt = Add<Entity>(p, "Tnt");
        doorLock.detonatorAnimator = Add(p, "DetonatorView").AddComponent<Animator>();
        doorLock.tntAnimator = Add(p, "TntView").AddComponent<Animator>();
        Level018Detonator detonator = Add<Level018Detonator>(p, "Detonator");
        detonator.doorLock = doorLock;
        detonator.handler = Add(p, "Handle");
        detonator.wireBefore = Add(p, "WireBefore");
        detonator.wireAfter = Add(p, "WireAfter");
        detonator.tnt01 = Add(p, "Tnt01");
        detonator.tnt02 = Add(p, "Tnt02");
        detonator.lockBefore = Add(p, "LockBefore");
        detonator.lockAfter = Add(p, "LockAfter");
        detonator.explosion = Add(p, "Explosion");
        detonator.explosion.AddComponent<Animator>();
        detonator.house = Add(p, "House");
        detonator.controller = p;
        LevelController level = Load(p);
        normal = In(level, normal);
        hot = In(level, hot);
        doorLock = In(level, doorLock);
        detonator = In(level, detonator);
        foreach (Entity item in new[] { normal.autogen, hot.requiredEntity, doorLock.detonator, doorLock.tnt }) Pick(item);

        UseOn(normal.autogen, normal.gameObject);
        Assert.True(Triggered(normal.autogenAnimator, "HeatUp") && hot.gameObject.activeSelf);
        // The hammer is used before the normal door has cleared, so Hit must not trigger. After
        // 3.1 s the normal door is inactive and the same move plays Hit.
        UseOn(hot.requiredEntity, hot.gameObject);
        Assert.False(Triggered(hot, "Hit"));
        Host.Run(3.1f);
        Assert.False(normal.gameObject.activeSelf);
        UseOn(hot.requiredEntity, hot.gameObject);
        Assert.True(Triggered(hot, "Hit"));
        Host.Run(2.1f);
        // 2.1 s after the hit the hot door is gone and the carpet script is enabled.
        Assert.True(!hot.gameObject.activeSelf && hot.carpetScript.enabled);

        // Tapping the detonator first, then using the TNT before the detonator is fitted, must
        // leave the TNT in the inventory with the detonator's collider still on.
        Tap(detonator.gameObject);
        UseOn(doorLock.tnt, doorLock.gameObject);
        Assert.True(Has(doorLock.tnt) && detonator.GetComponent<Collider2D>().enabled);
        // The detonator goes on the lock before the TNT. A tap then blows up after 1 s, and the
        // level opens between 1 s and 1.3 s with the lock's "before" object hidden.
        UseOn(doorLock.detonator, doorLock.gameObject);
        UseOn(doorLock.tnt, doorLock.gameObject);
        Tap(detonator.gameObject);
        Host.Run(1f);
        Assert.True(Triggered(detonator.explosion.transform, "Blowup"));
        Assert.False(Opened(level));
        Host.Run(0.3f);
        Assert.True(Opened(level) && !detonator.lockBefore.activeSelf);
    }

    [Fact]
    public void L19_RollersStopAtTheirHolders()
    {
        LevelController p = Level(19);
        Level019Controller controller = p.gameObject.AddComponent<Level019Controller>();
        Level019Lever[] levers = new Level019Lever[2];
        for (int i = 0; i < 2; i++)
        {
            // Each pillar gets its own lever, roller and hit sound, plus a holder placed 1 unit
            // up.
            Level019PillarController pillar = Add<Level019PillarController>(p, "Pillar" + i);
            pillar.lever = levers[i] = Add<Level019Lever>(p, "Lever" + i);
            levers[i].controller = controller;
            pillar.roller = Add(p, "Roller" + i);
            pillar.hitSound = new AudioClip("Hit");
            Add(p, "Holder" + i).transform.localPosition = new Vector3(0f, 1f, 0f);
        }
        // The controller reads the holders and rollers found by name under the level's transform.
        controller.holderLeft = p.transform.Find("Holder0");
        controller.rollerLeft = p.transform.Find("Roller0");
        controller.holderRight = p.transform.Find("Holder1");
        controller.rollerRight = p.transform.Find("Roller1");
        controller.leverLeft = levers[0];
        controller.leverRight = levers[1];
        LevelController level = Load(p);
        GameObject left = Find(level, "Lever0"), right = Find(level, "Lever1");
        Transform roller = Find(level, "Roller0").transform;

        // One tap starts the left roller, and within 9 frames the hit sound must have played.
        Tap(left);
        Frames(9);
        Assert.Contains(Host.Played, c => c.name == "Hit");
        // A second tap stops the roller. Its y position must not change over the next two frames.
        Tap(left);
        float stopped = roller.localPosition.y;
        Frames(2);
        Assert.Equal(stopped, roller.localPosition.y);
        // Stopping after 4 frames on the left leaves the level closed. Stopping after 3 frames on
        // the right then opens it, with the left lever disabled.
        Tap(left);
        Frames(4);
        Tap(left);
        Assert.False(Opened(level));
        Tap(right);
        Frames(3);
        Tap(right);
        Assert.True(Opened(level) && !Find<Level019Lever>(level, "Lever0").enabled);
    }

    [Fact]
    public void L20_TableDiskPaperAndPrinter()
    {
        LevelController p = Level(20);
        Level020Table table = Add<Level020Table>(p, "Table");
        Entity paper = Add<Entity>(p, "Paper"), disk = Add<Entity>(p, "Disk");
        // The paper and disk colliders start disabled, so they cannot be picked up until the table
        // is tapped.
        table.paper = paper.GetComponent<Collider2D>();
        table.disk = disk.GetComponent<Collider2D>();
        table.paper.enabled = table.disk.enabled = false;
        Level020Computer computer = Add<Level020Computer>(p, "Computer");
        computer.requiredEntity = disk;
        computer.diskViewAnimator = Add(p, "DiskView").AddComponent<Animator>();
        computer.screenPassword = Add(p, "Password");
        computer.screenPassword.SetActive(false);
        // The password screen starts inactive and transparent. The printer holds the same object,
        // so it can check for the password.
        computer.screenPassword.GetComponent<SpriteRenderer>().color = Color.clear;
        Level20Printer printer = Add<Level20Printer>(p, "Printer");
        printer.requiredEntity = paper;
        printer.paperWithNumber = Add(p, "PaperNumber");
        printer.paperWithNumber.SetActive(false);
        printer.screenPassword = computer.screenPassword;
        printer.light = Add(p, "Light");
        LevelController level = Load(p);
        paper = In(level, paper);
        disk = In(level, disk);
        printer = In(level, printer);

        Pick(paper);
        // Picking the paper before the table is tapped must leave it out of the inventory.
        Assert.False(Has(paper));
        Tap(Find(level, "Table"));
        Pick(paper);
        Pick(disk);
        // Tapping the printer before the password shows must not produce the numbered paper.
        Tap(printer.gameObject);
        Assert.False(printer.paperWithNumber.activeSelf);
        UseOn(disk, Find(level, "Computer"));
        // 1.6 s after the disk goes in, the password screen must be fully opaque.
        Host.Run(1.6f);
        Assert.Equal(1f, printer.screenPassword.GetComponent<SpriteRenderer>().color.a);
        UseOn(paper, printer.gameObject);
        Assert.True(printer.paperWithNumber.activeSelf);
        // Once the paper is printed, a tap moves it to a local y of -0.186 within 1.1 s and
        // disables the printer.
        Tap(printer.gameObject);
        Host.Run(1.1f);
        Assert.Equal(-0.186f, printer.paperWithNumber.transform.localPosition.y, 3);
        Assert.False(printer.enabled);
    }
}
