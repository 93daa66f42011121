/*
 * Plays the first ten levels through the shared Build and Play helpers. Level 1 and level 2 load
 * ready prefabs from the scene; the other tests build a bare level prefab, wire its components by
 * hand and then load it. After loading, each test drives taps, drags and item use, then asserts on
 * help flags, animator triggers, opened doors and level completion. References taken from the
 * prefab are swapped for the ones In and Help return from the loaded level, and later calls use
 * those. Steps that end an animation are completed by sending the event's method name with
 * SendMessage.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;
using static Play;

/// <summary>Levels 1 to 10, each played through its solution and one harmless wrong move.</summary>
public class Levels01Tests : GameTest
{

    /// <summary>
    /// Opening the doors must light the button, open the doors and set DoorsOpened. Completion is
    /// only asserted after SetDoorsOpened reaches the room animator. The second OpenDoors call
    /// checks the button works once: the room animator must still hold a single trigger.
    /// </summary>
    [Fact]
    public void L01_ButtonOpensTheDoorsOnce()
    {
        LevelController level = Load(scene.level1Prefab);
        Level001Button button = Find<Level001Button>(level, "Button");
        button.OpenDoors();
        Assert.True(button.light.activeSelf && Opened(level));
        Assert.True(Help<Level001Help>(level).GetValue("DoorsOpened"));
        level.roomAnimator.SendMessage("SetDoorsOpened");
        Assert.True(Completed(1));
        button.OpenDoors();
        Assert.Single(level.roomAnimator.triggers);
    }

    [Fact]
    public void L02_CarpetKeyAndLock()
    {
        LevelController level = Load(scene.level2Prefab);
        Level002Help help = Help<Level002Help>(level);
        GameObject carpet = help.carpet.gameObject, doorLock = help.doorLock.gameObject;
        // The two long drags check that the carpet's movement is bounded both ways. After +5.3 it
        // must sit left of 1.5, and after -5.3 it must sit right of -1.5. Neither of them sets
        // MovedToRightBounce; only the following 2.4 drag does.
        Host.DragBy(carpet, new Vector2(5.3f, 0f));
        Assert.True(carpet.transform.position.x < 1.5f);
        Host.DragBy(carpet, new Vector2(-5.3f, 0f));
        Assert.True(carpet.transform.position.x > -1.5f);
        Assert.False(help.GetValue("MovedToRightBounce"));
        Host.DragBy(carpet, new Vector2(2.4f, 0f));
        Assert.True(help.GetValue("MovedToRightBounce"));

        Entity key = help.key.GetComponent<Entity>();
        Pick(key);
        // Tapping the lock without using the key must not trigger RemoveLock. UseOn with the key
        // must trigger it, set LockRemoved and take the key out of the inventory.
        Tap(doorLock);
        Assert.False(Triggered(level, "RemoveLock"));
        UseOn(key, doorLock);
        Assert.True(Triggered(level, "RemoveLock") && help.GetValue("LockRemoved"));
        Assert.False(Has(key));
    }

    [Fact]
    public void L03_ClockScrapAndBothDoors()
    {
        // Level 3 is assembled on the prefab before Load: the room component, a clock with its own
        // animator, one scrap entity, and two doors that share the prefab's animator and help
        // object.
        LevelController prefab = Level(3, typeof(Level003Help));
        prefab.gameObject.AddComponent<Animator>();
        Level003 room = prefab.gameObject.AddComponent<Level003>();
        Level003Help help = Help<Level003Help>(prefab);
        help.clockController = Add<IndustrialClock>(prefab, "Clock");
        help.clockController.industrialAnimator = help.clockController.gameObject.AddComponent<Animator>();
        Entity scrap = Add<Entity>(prefab, "Scrap");
        // Both doors require the same scrap entity, and the test picks it once and uses it on
        // both.
        foreach (string side in new[] { "DoorLeft", "DoorRight" })
        {
            Level003Door door = Add<Level003Door>(prefab, side);
            door.requiredEntity = scrap;
            door.animator = prefab.GetComponent<Animator>();
            door.help = help;
        }
        room.leftDoor = prefab.transform.Find("DoorLeft");
        room.rightDoor = prefab.transform.Find("DoorRight");
        room.controller = prefab;
        LevelController level = Load(prefab);
        // The help taken from the prefab is replaced with the loaded level's, so the flags read
        // below are the live ones.
        help = Help<Level003Help>(level);

        // The clock toggles InPast. The first tap sets it true, and after GoPast is played on the
        // clock's animator, a second tap sets it false.
        Tap(help.clockController.gameObject);
        Assert.True(help.GetValue("InPast"));
        help.clockController.industrialAnimator.Play("GoPast");
        Tap(help.clockController.gameObject);
        Assert.False(help.GetValue("InPast"));

        GameObject left = Find(level, "DoorLeft"), right = Find(level, "DoorRight");
        Tap(left);
        Assert.False(Triggered(level, "OpenLeftDoor"));
        scrap = In(level, scrap);
        Pick(scrap);
        UseOn(scrap, left);
        UseOn(scrap, right);
        Assert.True(Triggered(level, "OpenLeftDoor") && Triggered(level, "OpenRightDoor"));
        // Once both doors have been triggered, neither door's collider may stay enabled.
        Assert.False(left.GetComponent<Collider2D>().enabled || right.GetComponent<Collider2D>().enabled);
        // Completion needs both door update events: after UpdateLeftDoor alone level 3 is not
        // completed, and after UpdateRightDoor it is.
        level.SendMessage("UpdateLeftDoor");
        Assert.False(Completed(3));
        level.SendMessage("UpdateRightDoor");
        Assert.True(Completed(3));
    }

    [Fact]
    public void L04_BoxHandleCountsDownToZero()
    {
        // The box holds a hidden handle and ten number objects, Number0 to Number9, indexed in
        // that order.
        LevelController prefab = Level(4, typeof(Level004Help));
        Level004Box box = Add<Level004Box>(prefab, "Box");
        box.controller = prefab;
        box.help = Help<Level004Help>(prefab);
        box.tapSound = new AudioClip("Tick");
        box.handler = Add(prefab, "Handle");
        box.handler.SetActive(false);
        box.numbers = Enumerable.Range(0, 10).Select(i => Add<Level004Number>(prefab, "Number" + i)).ToArray();
        LevelController level = Load(prefab);
        box = In(level, box);

        // A 0.5 s press must not show the handle while the box is still held. The release shows it
        // and sets BoxOpened.
        Host.Down(box.gameObject);
        Host.Run(0.5f);
        Assert.False(box.handler.activeSelf);
        Host.Up(box.gameObject);
        Assert.True(box.handler.activeSelf && Help<Level004Help>(level).GetValue("BoxOpened"));
        // A 1 s hold must pull the handle more than 0.1 below its top and leave exactly one number
        // active. Then 1.2 s after release the handle is back at or above top, and the doors are
        // still shut.
        float top = box.handler.transform.position.y;
        Host.Down(box.gameObject);
        Host.Run(1f);
        Host.Up(box.gameObject);
        Assert.True(box.handler.transform.position.y < top - 0.1f);
        Assert.Single(box.numbers, n => n.IsActive());
        Host.Run(1.2f);
        Assert.True(box.handler.transform.position.y >= top);
        Assert.False(Opened(level));

        // Played is cleared so that only this hold's sounds are counted. A 2.6 s hold must reach
        // Number0, open the doors and play the tick clip exactly nine times.
        Host.Played.Clear();
        Host.Down(box.gameObject);
        Host.Run(2.6f);
        Assert.True(box.numbers[0].IsActive() && Opened(level));
        Assert.Equal(9, Host.Played.Count(c => c == box.tapSound));
        // Letting go after the doors have opened must not add a second room trigger.
        Host.Up(box.gameObject);
        Host.Run(0.5f);
        Assert.Single(level.roomAnimator.triggers);
    }

    [Fact]
    public void L05_SpongeCoverHatchAndLock()
    {
        LevelController prefab = Level(5, typeof(Level005Help));
        Level005Help help = Help<Level005Help>(prefab);
        GameObject view = Add(prefab, "View");
        // Two hatches move the same View object, and only the first one is marked underwater.
        help.holeController = Add<SubmarineHole>(prefab, "Hatch");
        help.underwaterHoleController = Add<SubmarineHole>(prefab, "HatchBack");
        help.holeController.underwater = true;
        foreach (SubmarineHole hole in new[] { help.holeController, help.underwaterHoleController })
        {
            hole.controller = prefab;
            hole.objectToMove = view;
        }
        SubmarineCover cover = Add<SubmarineCover>(prefab, "Cover");
        cover.leftBounce = -0.5f;
        cover.rightBounce = 1f;
        cover.help = help;
        // Spray combines with the sponge into SpongeWithSpray, which is placed at local x 10. The
        // lock's target entity is that combined item.
        Entity spray = Add<Entity>(prefab, "Spray"), sponge = Add<Entity>(prefab, "Sponge");
        spray.combineWith = sponge;
        spray.combineResult = Add<Entity>(prefab, "SpongeWithSpray");
        spray.combineResult.transform.localPosition = new Vector3(10f, 0f, 0f);
        Level005Lock doorLock = Add<Level005Lock>(prefab, "Lock");
        doorLock.gameObject.AddComponent<Animator>();
        doorLock.targetEntity = spray.combineResult;
        doorLock.controller = prefab;
        doorLock.washSound = new AudioClip("Wash", 0.5f);
        doorLock.help = help;
        LevelController level = Load(prefab);
        help = Help<Level005Help>(level);
        doorLock = In(level, doorLock);
        Entity result = In(level, spray.combineResult);
        spray = In(level, spray);
        sponge = In(level, sponge);

        Pick(spray);
        Pick(sponge);
        // Selecting the spray and tapping the sponge's cell combines them. The result is then
        // held, and exactly one inventory cell stays occupied.
        Select(spray);
        Tap(CellOf(sponge).gameObject);
        Assert.True(Has(result) && scene.inventory.cells.Count(c => !c.isEmpty()) == 1);

        // A 0.9 drag of the cover, whose bounds run from -0.5 to 1, must set CoverRemoved.
        Host.DragBy(Find(level, "Cover"), new Vector2(0.9f, 0f));
        Assert.True(help.GetValue("CoverRemoved"));
        // While the hatch moves, the lock must not be reachable. After 1.1 s the view sits at
        // local y 6, compared to three decimal places.
        Tap(help.holeController.gameObject);
        Assert.False(Host.Reachable(doorLock.gameObject));
        Host.Run(1.1f);
        Assert.Equal(6f, Find(level, "View").transform.localPosition.y, 3);
        // The back hatch then takes the player inside and sets Inside.
        Tap(help.underwaterHoleController.gameObject);
        Host.Run(1.1f);
        Assert.True(help.GetValue("Inside"));

        // A wide horizontal swipe across the lock does nothing with no item selected. With the
        // combined sponge selected, the same swipe triggers Open, sets LockOpened and disables the
        // lock's collider.
        Host.Drag(doorLock.gameObject, new Vector2(-600, 400), new Vector2(600, 400));
        Assert.False(Triggered(doorLock, "Open"));
        Select(result);
        Host.Drag(doorLock.gameObject, new Vector2(-600, 400), new Vector2(600, 400));
        Assert.True(Triggered(doorLock, "Open") && help.GetValue("LockOpened"));
        Assert.False(doorLock.GetComponent<Collider2D>().enabled);
        doorLock.SendMessage("OpenDoors");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L06_CanonBallAndMatches()
    {
        LevelController prefab = Level(6, typeof(Level006Help));
        Level006Canon canon = Add<Level006Canon>(prefab, "Canon");
        canon.gameObject.AddComponent<Animator>();
        canon.leftBounce = -1.9f;
        canon.rightBounce = 1.5f;
        canon.canonRight = Add(prefab, "CanonRight");
        canon.canonCenter = Add(prefab, "CanonCenter");
        canon.doorLeft = Add(prefab, "DoorLeft");
        canon.doorRight = Add(prefab, "DoorRight");
        canon.doorLeftDrawable = new Sprite("DoorLeftBroken");
        canon.doorRightDrawable = new Sprite("DoorRightBroken");
        canon.explosion = Add(prefab, "Explosion");
        canon.explosion.AddComponent<Animator>();
        canon.explosion.SetActive(false);
        canon.canonBall = Add<Entity>(prefab, "Ball");
        canon.matches = Add<Entity>(prefab, "Matches");
        canon.controller = prefab;
        canon.help = Help<Level006Help>(prefab);
        LevelController level = Load(prefab);
        canon = In(level, canon);

        Pick(canon.canonBall);
        Pick(canon.matches);
        // Using the ball before the canon is moved leaves the ball in the inventory.
        UseOn(canon.canonBall, canon.gameObject);
        Assert.True(Has(canon.canonBall));
        // Dragging the canon 1.85 left, close to its leftBounce of -1.9, and waiting 0.6 s places
        // it. CanonPlaced is then set and the CanonRight sprite has alpha 0.
        Host.DragBy(canon.gameObject, new Vector2(-1.85f, 0f));
        Host.Run(0.6f);
        Assert.True(canon.help.GetValue("CanonPlaced"));
        Assert.Equal(0f, canon.canonRight.GetComponent<SpriteRenderer>().color.a);
        // The matches alone do not fire the canon. Once the ball is loaded, the matches fire it,
        // and both items leave the inventory.
        UseOn(canon.matches, canon.gameObject);
        Assert.False(Triggered(canon, "Fire"));
        UseOn(canon.canonBall, canon.gameObject);
        UseOn(canon.matches, canon.gameObject);
        Assert.True(Triggered(canon, "Fire"));
        Assert.False(Has(canon.canonBall) || Has(canon.matches));
        // The Fire event gives the left door its broken sprite and shows the explosion with a
        // Blowup trigger. OpenRoom then opens the level.
        canon.SendMessage("Fire");
        Assert.Same(canon.doorLeftDrawable, canon.doorLeft.GetComponent<SpriteRenderer>().sprite);
        Assert.True(canon.explosion.activeSelf && Triggered(canon.explosion.transform, "Blowup"));
        canon.SendMessage("OpenRoom");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L07_HammerBarrelLeverAndHolder()
    {
        LevelController prefab = Level(7, typeof(Level007Help));
        Level007Help help = Help<Level007Help>(prefab);
        // The top hole owns the opened-door object and the bottom hole is flagged underground.
        // Both use the same View as their room.
        help.topHoleController = Add<MagicHole>(prefab, "HoleTop");
        help.topHoleController.openedDoor = Add(prefab, "HoleOpened");
        help.bottomHoleController = Add<MagicHole>(prefab, "HoleBottom");
        help.bottomHoleController.undergroundHole = true;
        help.topHoleController.room = help.bottomHoleController.room = Add(prefab, "View");
        Level007Barrel barrel = Add<Level007Barrel>(prefab, "Barrel");
        barrel.gameObject.AddComponent<Animator>();
        barrel.requiredEntity = Add<Entity>(prefab, "Hammer");
        barrel.brokenSprite = new Sprite("BrokenBarrel");
        barrel.lever = Add<Entity>(prefab, "LeverItem").gameObject;
        barrel.lever.SetActive(false);
        barrel.help = help;
        Level007LeverHolder holder = Add<Level007LeverHolder>(prefab, "Holder");
        holder.gameObject.AddComponent<Animator>();
        holder.requiredEntity = barrel.lever.GetComponent<Entity>();
        holder.roomController = prefab.roomAnimator.GetComponent<RoomController>();
        LevelController level = Load(prefab);
        barrel = In(level, barrel);
        holder = In(level, holder);

        // Tapping the top hole and waiting 0.6 s sets HoleOpened on the loaded level's help.
        Tap(Find(level, "HoleTop"));
        Host.Run(0.6f);
        Assert.True(Help<Level007Help>(level).GetValue("HoleOpened"));
        // The hammer triggers Break and is consumed. ChangeView then activates the lever item that
        // was hidden in the barrel.
        Pick(barrel.requiredEntity);
        UseOn(barrel.requiredEntity, barrel.gameObject);
        Assert.True(Triggered(barrel, "Break") && !Has(barrel.requiredEntity));
        barrel.SendMessage("ChangeView");
        Assert.True(barrel.lever.activeSelf);
        // The holder ignores a tap until the lever has been placed. After PlaceLever, two taps
        // still give exactly one Activate trigger.
        Tap(holder.gameObject);
        Assert.False(Triggered(holder, "Activate"));
        Pick(holder.requiredEntity);
        UseOn(holder.requiredEntity, holder.gameObject);
        Assert.True(Triggered(holder, "PlaceLever") && !Has(holder.requiredEntity));
        holder.SendMessage("PlaceLever");
        Tap(holder.gameObject);
        Tap(holder.gameObject);
        Assert.Single(holder.GetComponent<Animator>().triggers, "Activate");
        holder.SendMessage("OpenDoors");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L08_NightSwitcherAndKeypad()
    {
        // The keypad accepts only "2580". On success it calls OnKeyboardValidPasswordEntered on
        // the level 8 controller, which the clock and the switcher also point to.
        LevelController prefab = Level(8);
        Level008Controller night = prefab.gameObject.AddComponent<Level008Controller>();
        LevelKeyboardController keys = night.controller = prefab.gameObject.AddComponent<LevelKeyboardController>();
        keys.validPassword = "2580";
        keys.onValidPasswordEntered = "OnKeyboardValidPasswordEntered";
        keys.onValidPasswordEnteredComponent = night;
        Level008Clock clock = Add<Level008Clock>(prefab, "Clock");
        clock.animator = clock.gameObject.AddComponent<Animator>();
        clock.controller = night;
        Level008Switcher switcher = Add<Level008Switcher>(prefab, "Switcher");
        switcher.night = Add(prefab, "Night");
        switcher.deepNight = Add(prefab, "DeepNight");
        switcher.controller = night;
        Add<Level008Keyboard>(prefab, "Keyboard").controller = keys;
        LevelController level = Load(prefab);
        switcher = In(level, switcher);

        // The switcher cycles through three states. The first tap shows both night layers, the
        // second leaves only DeepNight, and the third leaves only Night.
        Tap(switcher.gameObject);
        Assert.True(switcher.night.activeSelf && switcher.deepNight.activeSelf);
        // Between switcher taps, two clock taps must leave exactly one Night trigger on the
        // clock's animator.
        Tap(Find(level, "Clock"));
        Tap(Find(level, "Clock"));
        Assert.Single(Find<Animator>(level, "Clock").triggers, "Night");
        Tap(switcher.gameObject);
        Assert.True(!switcher.night.activeSelf && switcher.deepNight.activeSelf);
        Tap(switcher.gameObject);
        Assert.True(switcher.night.activeSelf && !switcher.deepNight.activeSelf);

        // Tapping the keypad shows the scene keyboard. A wrong code leaves the doors shut, while
        // the right code opens them and hides the keyboard.
        Tap(Find(level, "Keyboard"));
        Assert.True(Triggered(scene.keyboard.transform, "Show"));
        Type("2581");
        Assert.False(Opened(level));
        Type("2580");
        Assert.True(Opened(level) && Triggered(scene.keyboard.transform, "Hide"));
    }

    [Fact]
    public void L09_PlankFallsWhenDraggedFarEnough()
    {
        LevelController prefab = Level(9);
        Level009Plank plank = Add<Level009Plank>(prefab, "Plank");
        // The plank's bounds run from -2 to 3 on both axes.
        plank.leftBounce = plank.downBounce = -2f;
        plank.rightBounce = plank.topBounce = 3f;
        plank.controller = prefab;
        LevelController level = Load(prefab);
        plank = In(level, plank);
        Vector3 start = plank.transform.position;

        // A (0.5, 0.2) drag is not enough, and 0.6 s later the plank is back exactly at its start.
        Host.DragBy(plank.gameObject, new Vector2(0.5f, 0.2f));
        Host.Run(0.6f);
        Assert.Equal(start, plank.transform.position);
        // A (0.6, 0.6) drag disables the collider straight away. The level only opens once the
        // plank has come to rest 0.6 s later at (start.x, -1, -2).
        Host.DragBy(plank.gameObject, new Vector2(0.6f, 0.6f));
        Assert.False(plank.GetComponent<Collider2D>().enabled);
        Assert.False(Opened(level));
        Host.Run(0.6f);
        Assert.Equal(new Vector3(start.x, -1f, -2f), plank.transform.position);
        Assert.True(Opened(level));
    }

    [Fact]
    public void L10_GravityLeverBoxAndButtons()
    {
        LevelController prefab = Level(10);
        Level010Controller lever = Add<Level010Controller>(prefab, "Lever");
        lever.controller = prefab;
        lever.leverOn = Add(prefab, "LeverOn");
        lever.leverOff = Add(prefab, "LeverOff");
        lever.labelRenderer = Add(prefab, "Label").GetComponent<SpriteRenderer>();
        lever.onDrawable = new Sprite("On");
        lever.offDrawable = new Sprite("Off");
        lever.boxController = Add<Level010Box>(prefab, "Box");
        lever.boxController.leftBounce = -1f;
        lever.boxController.rightBounce = 1f;
        lever.boxRigidbody = lever.boxController.gameObject.AddComponent<Rigidbody2D>();
        lever.boxAnimator = lever.boxController.gameObject.AddComponent<Animator>();
        lever.buttons = new[] { Add<Level010Button>(prefab, "Button1"), Add<Level010Button>(prefab, "Button2") };
        // Both buttons report to the lever controller.
        foreach (Level010Button b in lever.buttons) b.controller = lever;
        LevelController level = Load(prefab);
        lever = In(level, lever);
        Level010Box box = lever.boxController;

        // At load, gravity scale is 1, the box script is disabled and the animator's Gravity flag
        // is true. A 0.5 drag then leaves the box at x 0.
        Assert.True(lever.boxRigidbody.gravityScale == 1f && !box.enabled && lever.boxAnimator.GetBool("Gravity"));
        Host.DragBy(box.gameObject, new Vector2(0.5f, 0f));
        Assert.Equal(0f, box.transform.position.x);
        // One lever tap inverts the state: gravity scale -1, box enabled, Gravity false, and the
        // label shows the off sprite.
        Tap(lever.gameObject);
        Assert.True(lever.boxRigidbody.gravityScale == -1f && box.enabled && !lever.boxAnimator.GetBool("Gravity"));
        Assert.Same(lever.offDrawable, lever.labelRenderer.sprite);
        // The box's rigidbody is kinematic only while the box is held, and releasing it turns that
        // off again.
        Host.Down(box.gameObject);
        Assert.True(lever.boxRigidbody.isKinematic);
        Host.Up(box.gameObject);
        Assert.False(lever.boxRigidbody.isKinematic);
        // With the box enabled, a drag of 3 is clamped to its rightBounce, so the box ends at x 1.
        Host.DragBy(box.gameObject, new Vector2(3f, 0f));
        Assert.Equal(1f, box.transform.position.x);

        // Each button receives the box collider twice. After button 1's pair it is on, but the
        // level is not open. After button 2's pair, the room animator holds exactly one OpenDoors
        // trigger.
        Collider2D contact = box.GetComponent<Collider2D>();
        lever.buttons[0].SendMessage("OnTriggerEnter2D", contact);
        lever.buttons[0].SendMessage("OnTriggerEnter2D", contact);
        Assert.True(lever.buttons[0].IsOn() && !Opened(level));
        lever.buttons[1].SendMessage("OnTriggerEnter2D", contact);
        lever.buttons[1].SendMessage("OnTriggerEnter2D", contact);
        Assert.Single(level.roomAnimator.triggers, "OpenDoors");
    }
}
