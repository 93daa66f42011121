/*
 * Each test builds one level's objects by hand with the Build helpers, starting from the
 * controller that Level(n) returns, and wires their fields to one another. Objects that must start
 * hidden are deactivated before Load. After Load, the references the test keeps are reread through
 * In, and only those results are used afterwards. Input then goes through the Play helpers and
 * Host: Pick, UseOn, Tap and drags. Named handlers are called directly with SendMessage at the
 * moment the test expects them. Assertions check recorded animator triggers, inventory through
 * Has, object visibility and Opened or Completed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;
using static Play;

/// <summary>Levels 31 to 40 (37 has no scripts), each played through its solution and one harmless wrong move.</summary>
public class Levels31Tests : GameTest
{
    [Fact]
    public void L31_WaterFishAndKeys()
    {
        // The hole gets its own Bucket and Net items, while the floor gets separate WaterBucket
        // and Fish items, so the bucket and fish used on the floor are different entities from
        // those picked at the hole.
        LevelController p = Level(31);
        Level031Hole hole = Add<Level031Hole>(p, "Hole");
        hole.bucketEntity = Add<Entity>(p, "Bucket");
        hole.netEntity = Add<Entity>(p, "Net");
        hole.bucketViewAnimator = Add(p, "BucketView").AddComponent<Animator>();
        hole.netViewAnimator = Add(p, "NetView").AddComponent<Animator>();
        Level031Floor floor = Add<Level031Floor>(p, "Floor");
        floor.bucketEntity = Add<Entity>(p, "WaterBucket");
        floor.fishEntity = Add<Entity>(p, "Fish");
        Level031Bucket pour = Add<Level031Bucket>(p, "PourView");
        floor.bucketViewAnimator = pour.gameObject.AddComponent<Animator>();
        pour.water = Add(p, "Water");
        Level031Fish shock = Add<Level031Fish>(p, "FishView");
        floor.fishViewAnimation = shock.gameObject.AddComponent<Animator>();
        shock.professor = Add(p, "Professor");
        shock.professorShock = Add(p, "ProfessorShock");
        // The Keys entity is created for the fish view and then handed to the door through
        // GetComponent, so both components point at the same keys.
        shock.keys = Add<Entity>(p, "Keys").gameObject;
        Level031Door door = Add<Level031Door>(p, "Door");
        door.keysEntity = shock.keys.GetComponent<Entity>();
        Level031Keys keysView = Add<Level031Keys>(p, "KeysView");
        door.keysViewAnimator = keysView.gameObject.AddComponent<Animator>();
        keysView.doorsCollider = door.GetComponent<BoxCollider2D>();
        keysView.controller = p;
        // Water, ProfessorShock and Keys start inactive; later assertions expect Water and Keys to
        // become active.
        foreach (GameObject hidden in new[] { pour.water, shock.professorShock, shock.keys }) hidden.SetActive(false);
        LevelController level = Load(p);
        hole = In(level, hole);
        floor = In(level, floor);
        door = In(level, door);

        Pick(hole.bucketEntity);
        Pick(hole.netEntity);
        UseOn(hole.bucketEntity, hole.gameObject);
        UseOn(hole.netEntity, hole.gameObject);
        Assert.True(Triggered(hole.bucketViewAnimator, "GetWater") && Triggered(hole.netViewAnimator, "GetTheFish"));
        // Both floor items receive PushAnimationEvent before they are used on the floor.
        floor.bucketEntity.SendMessage("PushAnimationEvent");
        floor.fishEntity.SendMessage("PushAnimationEvent");
        Host.Run(1f);
        // Using the fish before the water has been poured is the harmless misstep: the fish is
        // expected to stay in the inventory.
        UseOn(floor.fishEntity, floor.gameObject);
        Assert.True(Has(floor.fishEntity));
        UseOn(floor.bucketEntity, floor.gameObject);
        Assert.True(Triggered(floor.bucketViewAnimator, "Pour"));
        floor.bucketViewAnimator.SendMessage("ShowWaterOnTheFloor");
        Assert.True(Find(level, "Water").activeSelf);
        UseOn(floor.fishEntity, floor.gameObject);
        // After the fish goes onto the wet floor, ShockProfessor is expected to make the keys
        // active and hide Professor.
        floor.fishViewAnimation.SendMessage("ShockProfessor");
        Assert.True(door.keysEntity.gameObject.activeSelf && !Find(level, "Professor").activeSelf);
        Pick(door.keysEntity);
        UseOn(door.keysEntity, door.gameObject);
        Assert.True(Triggered(door.keysViewAnimator, "Use"));
        // OpenRoom is expected both to open the level and to disable the door's collider.
        door.keysViewAnimator.SendMessage("OpenRoom");
        Assert.True(Opened(level) && !door.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void L32_CuttersOnTheFence()
    {
        LevelController p = Level(32);
        Level032Fence fence = Add<Level032Fence>(p, "Fence");
        fence.cuttersEntity = Add<Entity>(p, "Cutters");
        fence.fenceAnimator = fence.gameObject.AddComponent<Animator>();
        fence.controller = p;
        LevelController level = Load(p);
        fence = In(level, fence);

        // Tapping the fence with no item selected is the misstep; Assert.Single shows that only
        // one CutCircle trigger was recorded overall.
        Tap(fence.gameObject);
        Pick(fence.cuttersEntity);
        UseOn(fence.cuttersEntity, fence.gameObject);
        Assert.Single(fence.fenceAnimator.triggers, "CutCircle");
        fence.SendMessage("OpenRoom");
        Assert.True(Opened(level) && !fence.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void L33_MemoryPairs()
    {
        LevelController p = Level(33);
        Level033Controller start = Add<Level033Controller>(p, "Board");
        Level033MiniController mini = start.controller = Add<Level033MiniController>(p, "Mini");
        mini.levelController = p;
        // The mini board starts at zero scale and inactive; the test expects it at scale 1 after
        // tapping Board and a Host.Run of 0.6.
        mini.transform.localScale = new Vector3(0f, 0f, 1f);
        Sprite[] faces = { new Sprite("A"), new Sprite("B") };
        mini.cells = new Level033Cell[4];
        for (int i = 0; i < 4; i++)
        {
            Level033Cell cell = mini.cells[i] = Add<Level033Cell>(mini, "Cell" + i);
            cell.controller = mini;
            cell.icon = Add(cell, "Icon");
            // With i % 2, cells 0 and 2 show face A and cells 1 and 3 show face B, so the matching
            // pairs are (0, 2) and (1, 3).
            cell.icon.GetComponent<SpriteRenderer>().sprite = faces[i % 2];
            cell.icon.SetActive(false);
        }
        mini.gameObject.SetActive(false);
        LevelController level = Load(p);
        mini = In(level, mini);
        Level033Cell[] c = mini.cells;
        // flip taps one cell and then runs 0.5, which is the pacing the later steps rely on.
        System.Action<int> flip = i => { Tap(c[i].gameObject); Host.Run(0.5f); };

        Tap(Find(level, "Board"));
        Host.Run(0.6f);
        Assert.Equal(1f, mini.transform.localScale.x);
        // Cell 0 is tapped without a wait, then cell 1 is flipped: the test expects only cell 0 to
        // show its icon after this.
        Tap(c[0].gameObject);
        flip(1);
        Assert.True(c[0].icon.activeSelf && !c[1].icon.activeSelf);
        // Flipping cell 1 again completes the mismatched pair 0/1; after 0.5 plus 0.7 both icons
        // are expected to be hidden again.
        flip(1);
        Host.Run(0.7f);
        Assert.False(c[0].icon.activeSelf || c[1].icon.activeSelf);
        // Cells 0 and 2 share face A, so after this pair both are expected to report IsFixed.
        flip(0);
        flip(2);
        Assert.True(c[0].IsFixed() && c[2].IsFixed());
        flip(1);
        flip(3);
        // The last pair (1, 3) is matched, but the level only counts as opened after a further
        // 1.1, when the mini board is also expected to be inactive.
        Assert.False(Opened(level));
        Host.Run(1.1f);
        Assert.True(Opened(level) && !mini.gameObject.activeSelf);
    }

    [Fact]
    public void L34_DoorsAndTheElevatorChain()
    {
        LevelController p = Level(34);
        Level034Door door = Add<Level034Door>(Add(p, "Doors").transform, "Door");
        // The Doors parent sits at local x 1, so the door starts at world x 1 between its bounds
        // of -1 and 3.
        door.transform.parent.localPosition = new Vector3(1f, 0f, 0f);
        door.leftBounce = -1f;
        door.rightBounce = 3f;
        Level034Chain chain = Add<Level034Chain>(p, "Chain");
        chain.elevatorContainerTransform = Add(p, "Elevator").transform;
        chain.bottomBounce = -1f;
        chain.topBounce = 2f;
        // The chain reaches the room through a RoomController taken from the roomAnimator's
        // object.
        chain.roomController = p.roomAnimator.GetComponent<RoomController>();
        LevelController level = Load(p);
        door = In(level, door);
        chain = In(level, chain);

        // A drag of 0.5 is expected to leave the door at x 1 with its collider still enabled. A
        // later drag of 1 leaves it at x 2 with the collider disabled.
        Host.DragBy(door.gameObject, new Vector2(0.5f, 0f));
        Host.Run(0.2f);
        Assert.Equal(1f, door.transform.position.x, 3);
        Assert.True(door.GetComponent<Collider2D>().enabled);
        Host.DragBy(door.gameObject, new Vector2(1f, 0f));
        Host.Run(0.2f);
        Assert.Equal(2f, door.transform.position.x, 3);
        Assert.False(door.GetComponent<Collider2D>().enabled);

        // With chain bounds of -1 and 2, a drag down by 1 leaves the elevator at y 0 and the
        // collider still enabled. A further 0.9 disables the collider, and Completed(34) holds
        // after 3.1.
        Host.DragBy(chain.gameObject, new Vector2(0f, -1f));
        Assert.Equal(0f, chain.elevatorContainerTransform.position.y, 3);
        Assert.True(chain.GetComponent<Collider2D>().enabled);
        Host.DragBy(chain.gameObject, new Vector2(0f, -0.9f));
        Assert.False(chain.GetComponent<Collider2D>().enabled);
        Host.Run(3.1f);
        Assert.True(Completed(34));
    }

    [Fact]
    public void L35_TorchSnowCauldronAndKey()
    {
        LevelController p = Level(35);
        Level035FireCollider spot = Add<Level035FireCollider>(p, "FireSpot");
        spot.torchEntity = Add<Entity>(p, "Torch");
        Level035Torch torch = Add<Level035Torch>(p, "TorchView");
        // The field named torchViewEntity holds the torch view's Animator, not an Entity.
        spot.torchViewEntity = torch.gameObject.AddComponent<Animator>();
        torch.cauldrunFire = Add(p, "CauldronFire");
        Level035Cauldron cauldron = Add<Level035Cauldron>(p, "Cauldron");
        cauldron.spoonViewAnimator = Add(p, "SpoonView").AddComponent<Animator>();
        cauldron.smoke = Add(p, "Smoke");
        cauldron.blueWater = Add(p, "Blue");
        cauldron.greenWater = Add(p, "Green");
        Level035Key key = Add<Level035Key>(p, "Key");
        key.gameObject.AddComponent<Entity>();
        // Key and cauldron refer to each other's GameObjects.
        key.cauldron = cauldron.gameObject;
        cauldron.key = key.gameObject;
        Level035Snow snow = Add<Level035Snow>(p, "Snow");
        // Snow shares the CauldronFire object with the torch view and the spoon animator with the
        // cauldron.
        snow.fire = torch.cauldrunFire;
        snow.spoonEntity = Add<Entity>(p, "Spoon");
        snow.cauldron = cauldron;
        snow.spoonViewAnimator = cauldron.spoonViewAnimator;
        Level035Doors doors = Add<Level035Doors>(p, "Doors");
        doors.keyEntity = key.GetComponent<Entity>();
        doors.keyViewAnimator = Add<Level035KeyView>(p, "KeyView").gameObject.AddComponent<Animator>();
        doors.keyViewAnimator.GetComponent<Level035KeyView>().controller = p;
        // CauldronFire, Smoke and the key start hidden.
        foreach (GameObject hidden in new[] { torch.cauldrunFire, cauldron.smoke, cauldron.key }) hidden.SetActive(false);
        LevelController level = Load(p);
        spot = In(level, spot);
        snow = In(level, snow);
        doors = In(level, doors);
        // The cauldron is reread through the loaded snow's reference rather than through In.
        cauldron = snow.cauldron;

        Pick(spot.torchEntity);
        Pick(snow.spoonEntity);
        // Using the spoon on the snow before the fire is lit is the misstep, and the spoon stays
        // in the inventory.
        UseOn(snow.spoonEntity, snow.gameObject);
        Assert.True(Has(snow.spoonEntity));
        UseOn(spot.torchEntity, spot.gameObject);
        Assert.True(Triggered(spot.torchViewEntity, "FireLeftTorch"));
        // ActivateCauldrunFire follows the FireLeftTorch trigger; only after it does the spoon on
        // the snow trigger AddSnow.
        spot.torchViewEntity.SendMessage("ActivateCauldrunFire");
        UseOn(snow.spoonEntity, snow.gameObject);
        Assert.True(Triggered(snow.spoonViewAnimator, "AddSnow"));
        // The key is expected to be hidden at 5.9 and shown by 7.1, together with the smoke and a
        // fully opaque green water sprite.
        Host.Run(5.9f);
        Assert.False(cauldron.key.activeSelf);
        Host.Run(1.2f);
        Assert.True(cauldron.key.activeSelf && cauldron.smoke.activeSelf);
        Assert.Equal(1f, cauldron.greenWater.GetComponent<SpriteRenderer>().color.a);
        // Two taps on the cauldron are expected to record exactly one ExctractKey trigger.
        Tap(cauldron.gameObject);
        Tap(cauldron.gameObject);
        Assert.Single(cauldron.spoonViewAnimator.triggers, "ExctractKey");
        Pick(doors.keyEntity);
        // After the key is picked up, the cauldron's local x is expected to be 2.5, compared to
        // two decimal places.
        Assert.Equal(2.5f, cauldron.transform.localPosition.x, 2);
        UseOn(doors.keyEntity, doors.gameObject);
        // Using the key on the doors is expected to trigger Unlock and disable the doors' collider
        // before OpenDoors opens the level.
        Assert.True(Triggered(doors.keyViewAnimator, "Unlock") && !doors.GetComponent<Collider2D>().enabled);
        doors.keyViewAnimator.SendMessage("OpenDoors");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L36_ScrollAndWheelTurns()
    {
        LevelController p = Level(36);
        Level036Scroll scroll = Add<Level036Scroll>(p, "Scroll");
        scroll.gameObject.AddComponent<Animator>();
        scroll.tip = Add(p, "Tip");
        // The tip and all four red lines start fully transparent, so an alpha of 1 later shows
        // they were lit.
        scroll.tip.GetComponent<SpriteRenderer>().color = Color.clear;
        Level036Wheel wheel = Add<Level036Wheel>(p, "Wheel");
        scroll.wheelCollider = wheel.GetComponent<Collider2D>();
        // The wheel's collider starts disabled; opening the scroll is expected to enable it.
        scroll.wheelCollider.enabled = false;
        wheel.targetRedLines = Enumerable.Range(0, 4).Select(i => Add(p, "Line" + i).GetComponent<SpriteRenderer>()).ToArray();
        foreach (SpriteRenderer line in wheel.targetRedLines) line.color = Color.clear;
        wheel.wheelWrapper = Add(p, "WheelWrapper");
        wheel.scroll = scroll.gameObject;
        wheel.controller = p;
        LevelController level = Load(p);
        wheel = In(level, wheel);
        Vector2 center = Host.WorldToScreen(wheel.gameObject);
        // turn drags through degrees / 5 + 1 screen points, 100 units from the wheel's centre, at
        // angles 0, -5, -10 degrees and so on. For example, turn(180) makes 37 points ending at
        // -180 degrees, followed by a Host.Run of 0.4.
        System.Action<int> turn = degrees =>
        {
            Host.Drag(wheel.gameObject, Enumerable.Range(0, degrees / 5 + 1)
                .Select(k => center + new Vector2(Mathf.Cos(-k * 5f * Mathf.Deg2Rad), Mathf.Sin(-k * 5f * Mathf.Deg2Rad)) * 100f).ToArray());
            Host.Run(0.4f);
        };

        // A full turn before the scroll is opened is expected to light nothing.
        turn(360);
        Assert.Equal(0f, wheel.targetRedLines[0].color.a);
        Tap(Find(level, "Scroll"));
        Assert.True(Triggered(Find(level, "Scroll").transform, "Open") && wheel.GetComponent<Collider2D>().enabled);
        Find(level, "Scroll").SendMessage("ShowTip");
        Host.Run(0.3f);
        Assert.Equal(1f, Find(level, "Tip").GetComponent<SpriteRenderer>().color.a);
        // Once the scroll is open, 360 lights the first line, and a following 180 is expected to
        // darken it again.
        turn(360);
        Assert.Equal(1f, wheel.targetRedLines[0].color.a);
        turn(180);
        Assert.Equal(0f, wheel.targetRedLines[0].color.a);
        // After that reset, the turns 360, 720 and 180 do not open the level; a following 540
        // opens it with all four lines at alpha 1.
        foreach (int degrees in new[] { 360, 720, 180 }) turn(degrees);
        Assert.False(Opened(level));
        turn(540);
        Assert.True(Opened(level));
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, wheel.targetRedLines.Select(l => l.color.a));
    }

    [Fact]
    public void L38_BowlsBreakBothChains()
    {
        LevelController p = Level(38);
        Level038Bowl bowl = Add<Level038Bowl>(p, "Bowl");
        Animator bowlAnimator = bowl.gameObject.AddComponent<Animator>();
        // BowlItem1's usageResult is BowlItem2, which starts at local x 10, so using the first
        // item is expected to replace it with the second in the inventory.
        ExtendedEntity first = Add<ExtendedEntity>(p, "BowlItem1");
        Entity second = first.usageResult = Add<Entity>(p, "BowlItem2");
        second.transform.localPosition = new Vector3(10f, 0f, 0f);
        // Both chains share the same two bowl entities and bowl animator; only the left flag tells
        // them apart.
        foreach (string side in new[] { "Left", "Right" })
        {
            Level038Chain chain = Add<Level038Chain>(p, "Chain" + side);
            chain.bowlEntities = new[] { first, second };
            chain.bowlAnimator = bowlAnimator;
            chain.left = side == "Left";
        }
        // The chains are found again by the names the loop gave them.
        bowl.leftChain = p.transform.Find("ChainLeft").gameObject;
        bowl.rightChain = p.transform.Find("ChainRight").gameObject;
        bowl.leftEffect = Add(p, "LeftEffect");
        bowl.rightEffect = Add(p, "RightEffect");
        bowl.leftEffect.SetActive(false);
        bowl.rightEffect.SetActive(false);
        Level038Bridge bridge = bowl.bridgeController = Add<Level038Bridge>(p, "Bridge");
        bridge.gameObject.AddComponent<Animator>();
        bridge.controller = p;
        LevelController level = Load(p);
        bowl = In(level, bowl);
        first = In(level, first);
        second = In(level, second);

        // Tapping the left chain with no item is the misstep and records no ShotLeft.
        Tap(bowl.leftChain);
        Assert.False(Triggered(bowl, "ShotLeft"));
        Pick(first);
        // The first item on the left chain triggers ShotLeft and yields the second item; the
        // second item on the right chain triggers ShotRight and leaves the inventory.
        UseOn(first, bowl.leftChain);
        Assert.True(Triggered(bowl, "ShotLeft") && !Has(first) && Has(second));
        UseOn(second, bowl.rightChain);
        Assert.True(Triggered(bowl, "ShotRight") && !Has(second));
        // HitLeft alone fades the left chain to alpha 0 within 0.6 but does not move the bridge.
        // MoveDown and the right effect are expected only after HitRight.
        bowl.SendMessage("HitLeft");
        Host.Run(0.6f);
        Assert.Equal(0f, bowl.leftChain.GetComponent<SpriteRenderer>().color.a);
        Assert.False(Triggered(bowl.bridgeController, "MoveDown"));
        bowl.SendMessage("HitRight");
        Assert.True(Triggered(bowl.bridgeController, "MoveDown") && bowl.rightEffect.activeSelf);
        bowl.bridgeController.SendMessage("OpenRoom");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L39_BushScrewsAndThreeLocks()
    {
        LevelController p = Level(39);
        Level039Bush bush = Add<Level039Bush>(p, "Bush");
        bush.leftBounce = -1f;
        bush.rightBounce = 1f;
        // Level039Controller sits on the level controller's own object.
        Level039Controller controller = p.gameObject.AddComponent<Level039Controller>();
        controller.controller = p;
        Entity key = Add<Entity>(p, "Key");
        GameObject keyView = Add(p, "KeyView");
        keyView.AddComponent<Animator>();
        // Each of the three locks gets two screws named Screw{i}{j} at local (i, j). All six
        // screws share the one key and key view.
        for (int i = 0; i < 3; i++)
        {
            Level039Lock doorLock = Add<Level039Lock>(p, "Lock" + i);
            doorLock.controller = controller;
            for (int j = 0; j < 2; j++)
            {
                Level039Screw screw = Add<Level039Screw>(p, "Screw" + i + j);
                screw.gameObject.AddComponent<Animator>();
                screw.transform.localPosition = new Vector3(i, j, 0f);
                screw.keyEntity = key;
                screw.keyView = keyView;
                screw.keyViewAnimator = keyView.GetComponent<Animator>();
                screw.lockController = doorLock;
            }
        }
        // Only Lock0 has a target item, LockItem, which starts hidden.
        p.transform.Find("Lock0").GetComponent<Level039Lock>().targetEntity = Add(p, "LockItem");
        p.transform.Find("LockItem").gameObject.SetActive(false);
        LevelController level = Load(p);
        key = In(level, key);

        // A drag of 3 to the right is expected to leave the bush at x 0.9.
        Host.DragBy(Find(level, "Bush"), new Vector2(3f, 0f));
        Assert.Equal(0.9f, Find(level, "Bush").transform.position.x, 3);
        // Tapping a screw before the key is picked and selected is the misstep: no Remove is
        // triggered.
        Tap(Find(level, "Screw01"));
        Assert.False(Triggered(Find(level, "Screw01").transform, "Remove"));
        Pick(key);
        Select(key);
        Tap(Find(level, "Screw01"));
        Assert.True(Triggered(Find(level, "Screw01").transform, "Remove") && Has(key));
        // After a successful removal, the key stays in the inventory and the key view is expected
        // at the screw's position.
        Assert.Equal(Find(level, "Screw01").transform.position, Find(level, "KeyView").transform.position);
        // LockItem is expected to appear only after both of Lock0's screws report OnRemoved.
        Find(level, "Screw00").SendMessage("OnRemoved");
        Assert.False(Find(level, "LockItem").activeSelf);
        Find(level, "Screw01").SendMessage("OnRemoved");
        Assert.True(Find(level, "LockItem").activeSelf);
        for (int i = 1; i < 3; i++)
            for (int j = 0; j < 2; j++) Find(level, "Screw" + i + j).SendMessage("OnRemoved");
        // After all six removals, the level is not open at 0.9. By 1.1, Lock0 is at local y -2 and
        // OpenDoors has been triggered exactly once.
        Host.Run(0.9f);
        Assert.False(Opened(level));
        Host.Run(0.2f);
        Assert.Equal(-2f, Find(level, "Lock0").transform.localPosition.y, 3);
        Assert.Single(level.roomAnimator.triggers, "OpenDoors");
    }

    [Fact]
    public void L40_SwitchesAndTheirLinks()
    {
        LevelController p = Level(40);
        Level040Controller controller = p.gameObject.AddComponent<Level040Controller>();
        controller.controller = p;
        Level040Button[] b = controller.buttons = Enumerable.Range(0, 3).Select(i => Add<Level040Button>(p, "Switch" + i)).ToArray();
        foreach (Level040Button button in b)
        {
            button.light = Add(button, "Light");
            button.controller = controller;
        }
        // Switch 1 starts activated. The links run 0 to 1, 1 to 2 and 2 to 1.
        b[1].activated = true;
        b[0].linkedButtons = new[] { b[1] };
        b[1].linkedButtons = new[] { b[2] };
        b[2].linkedButtons = new[] { b[1] };
        LevelController level = Load(p);
        b = In(level, controller).buttons;

        Assert.Equal(1f, b[1].light.GetComponent<SpriteRenderer>().color.a);
        // Tapping switch 0 and then switch 2 at once is expected to leave only switch 0 on, with
        // switch 1 turned off and switch 2 still off.
        Tap(b[0].gameObject);
        Tap(b[2].gameObject);
        Assert.True(b[0].IsActivated() && !b[1].IsActivated() && !b[2].IsActivated());
        Host.Run(0.6f);
        // After 0.6, tapping switch 2 is expected to bring all three on, open the level and
        // disable switch 0's collider.
        Tap(b[2].gameObject);
        Host.Run(0.6f);
        Assert.True(b.All(x => x.IsActivated()) && Opened(level));
        Assert.False(b[0].GetComponent<Collider2D>().enabled);
    }
}
