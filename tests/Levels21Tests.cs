/*
 * Builds each of levels 21 to 30 from an empty level, wires the fields its scripts read, loads it
 * and plays it with the shared Play and Host helpers. Most tests start with a move the level must
 * ignore, such as a wrong item, a wrong order or a tap too early. They then play the solution and
 * check the resulting triggers, flags, positions, alphas, volumes or played sounds, with timed
 * runs bracketing when each delayed effect lands. Hidden objects are deactivated and colliders
 * disabled before Load, and later steps use the references returned by In and Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Build;
using static Play;

/// <summary>Levels 21 to 30, each played through its solution and one harmless wrong move.</summary>
public class Levels21Tests : GameTest
{
    [Fact]
    public void L21_TntLoupeAndFuse()
    {
        LevelController p = Level(21);
        Level021Planks planks = Add<Level021Planks>(p, "Planks");
        planks.requiredEntity = Add<Entity>(p, "Tnt");
        planks.tntViewAnimator = Add(p, "TntView").AddComponent<Animator>();
        Level021Light fuse = Add<Level021Light>(p, "FuseSpot");
        // The planks hold the fuse spot's collider and it starts disabled, so the fuse can only be
        // dragged once the TNT is placed.
        planks.collider = fuse.GetComponent<Collider2D>();
        planks.collider.enabled = false;
        fuse.controller = p;
        fuse.tntView = planks.tntViewAnimator.gameObject;
        fuse.loupeView = Add(p, "LoupeView");
        fuse.tntViewFire = Add(p, "Fire");
        fuse.explosion = Add(p, "Explosion");
        fuse.explosion.AddComponent<Animator>();
        fuse.planks01 = Add(p, "Planks01");
        fuse.planks02 = Add(p, "Planks02");
        fuse.brokenPlanks01 = Add(p, "Broken01");
        fuse.brokenPlanks02 = Add(p, "Broken02");
        fuse.house = Add(p, "House");
        fuse.focusedLight = Add(p, "FocusedLight").GetComponent<SpriteRenderer>();
        fuse.requiredPoint = Add(p, "Point").transform;
        // The point the loupe must reach is 1 unit to the right of the fuse spot. The drags below
        // run in screen space between these two positions.
        fuse.requiredPoint.localPosition = new Vector3(1f, 0f, 0f);
        fuse.targetEntity = Add<Entity>(p, "Loupe");
        foreach (GameObject hidden in new[] { fuse.loupeView, fuse.tntViewFire, fuse.explosion, fuse.brokenPlanks01, fuse.brokenPlanks02 }) hidden.SetActive(false);
        LevelController level = Load(p);
        fuse = In(level, fuse);
        planks = In(level, planks);
        Entity loupe = fuse.targetEntity;
        Vector2 from = Host.WorldToScreen(fuse.gameObject), to = Host.WorldToScreen(fuse.requiredPoint.gameObject);

        Pick(planks.requiredEntity);
        Pick(loupe);
        UseOn(planks.requiredEntity, planks.gameObject);
        Assert.True(Triggered(planks.tntViewAnimator, "Place") && fuse.GetComponent<Collider2D>().enabled);
        // Pressing on the fuse spot shows the loupe view.
        Host.Down(fuse.gameObject);
        Assert.True(fuse.loupeView.activeSelf);
        // This drag is made without the loupe selected. At each of the 10 steps the loupe view's x
        // must match the spot's x, and after release the view is hidden and no fire is lit.
        Host.Drag(fuse.gameObject, from, to, 10, i => Assert.Equal(fuse.gameObject.transform.position.x, fuse.loupeView.transform.position.x));
        Assert.False(fuse.loupeView.activeSelf || fuse.tntViewFire.activeSelf);
        Select(loupe);
        // With the loupe selected, the focused light's alpha at the last step must read about
        // 0.667. The fire is then lit and the spot's collider turned off.
        Host.Drag(fuse.gameObject, from, to, 10, i => { if (i == 9) Assert.Equal(0.667f, fuse.focusedLight.color.a, 2); });
        Assert.True(fuse.tntViewFire.activeSelf && !fuse.GetComponent<Collider2D>().enabled);
        // The level must still be closed 3 s after ignition and open by 3.3 s, with the intact
        // planks swapped for broken ones.
        Host.Run(3f);
        Assert.False(Opened(level));
        Host.Run(0.3f);
        Assert.True(Opened(level) && fuse.brokenPlanks01.activeSelf && !fuse.planks01.activeSelf);
    }

    [Fact]
    public void L22_AntennaFindsTheSymbolAndSpringsBack()
    {
        LevelController p = Level(22);
        Level022Anthen antenna = Add<Level022Anthen>(p, "Antenna");
        antenna.controller = p;
        // The single symbol point sits 1 unit to the right. The drag below stops 0.05 short of it,
        // at 0.95.
        antenna.symbolPoints = new[] { Add(p, "Point").transform };
        antenna.symbolPoints[0].localPosition = new Vector3(1f, 0f, 0f);
        antenna.symbols = new[] { Add(p, "Symbol").GetComponent<SpriteRenderer>() };
        antenna.signalSound = antenna.gameObject.AddComponent<AudioSource>();
        LevelController level = Load(p);
        antenna = In(level, antenna);
        Vector3 start = antenna.transform.position;
        Vector2 to = Camera.main.WorldToScreenPoint(start + new Vector3(0.95f, 0f, 0f));

        Host.Drag(antenna.gameObject, Host.WorldToScreen(antenna.gameObject), to, 10, i =>
        {
            // Over the 10 drag steps the volume must be 0 at step 5 and 0.75 at step 10. At every
            // step the symbol's alpha must match the volume.
            if (i == 5 || i == 10) Assert.Equal(i == 5 ? 0f : 0.75f, antenna.signalSound.volume, 2);
            Assert.Equal(antenna.signalSound.volume, antenna.symbols[0].color.a, 2);
        });
        // On release the volume drops to 0 and the antenna cannot be reached. Within 0.4 s it is
        // back at its start and reachable again.
        Assert.Equal(0f, antenna.signalSound.volume);
        Assert.False(Host.Reachable(antenna.gameObject));
        Host.Run(0.4f);
        Assert.Equal(start, antenna.transform.position);
        Assert.True(Host.Reachable(antenna.gameObject));
    }

    [Fact]
    public void L23_CeilTurretGlassAndLock()
    {
        LevelController p = Level(23);
        Level023Ceil ceil = Add<Level023Ceil>(p, "Ceil");
        ceil.requiredEntity = Add<Entity>(p, "AxeItem");
        Level023Axe axe = Add<Level023Axe>(p, "AxeView");
        ceil.axeViewAnimator = axe.gameObject.AddComponent<Animator>();
        axe.openedCeil = Add(p, "OpenedCeil");
        axe.openedCeil.SetActive(false);
        // The opened ceiling starts inactive and clear, so its fade to alpha 1 can be checked.
        axe.openedCeil.GetComponent<SpriteRenderer>().color = Color.clear;
        Level023Turel turret = Add<Level023Turel>(p, "Turret");
        turret.gameObject.AddComponent<Animator>();
        turret.controller = p;
        axe.turel = turret.gameObject;
        Level023Glass glass = Add<Level023Glass>(p, "GlassBox");
        glass.glass = Add(p, "Glass");
        glass.brokenGlass = Add(p, "BrokenGlass");
        glass.brokenGlass.SetActive(false);
        glass.hitSound = new AudioClip("GlassHit");
        Level023Lock doorLock = Add<Level023Lock>(p, "Lock");
        doorLock.requiredEntity = Add<Entity>(p, "Key");
        doorLock.animator = doorLock.gameObject.AddComponent<Animator>();
        doorLock.controller = p;
        LevelController level = Load(p);
        ceil = In(level, ceil);
        axe = In(level, axe);
        glass = In(level, glass);
        doorLock = In(level, doorLock);

        Pick(ceil.requiredEntity);
        Pick(doorLock.requiredEntity);
        UseOn(ceil.requiredEntity, ceil.gameObject);
        Assert.True(Triggered(axe, "Hit"));
        // OnCeilHit is sent directly to the axe view. 1.1 s later the opened ceiling must be
        // opaque and the turret shown.
        axe.SendMessage("OnCeilHit");
        Host.Run(1.1f);
        Assert.Equal(1f, axe.openedCeil.GetComponent<SpriteRenderer>().color.a);
        Assert.True(Triggered(axe.turel.transform, "Show"));
        Tap(axe.turel);
        // Two taps on the turret must record a single Fire, and RemoveDoors alone must open the
        // level.
        Tap(axe.turel);
        Assert.Single(axe.turel.GetComponent<Animator>().triggers, "Fire");
        axe.turel.SendMessage("RemoveDoors");
        Assert.True(Opened(level));

        // Each round taps the glass twice and then waits 1.1 s. Three rounds play the hit sound
        // exactly three times, so the second tap of a round is ignored.
        for (int hit = 0; hit < 3; hit++)
        {
            Tap(glass.gameObject);
            Tap(glass.gameObject);
            Host.Run(1.1f);
        }
        Assert.Equal(3, Host.Played.Count(c => c == glass.hitSound));
        Assert.False(glass.brokenGlass.activeSelf);
        // The fourth counted hit breaks the glass and turns off its collider.
        Tap(glass.gameObject);
        Assert.True(glass.brokenGlass.activeSelf && !glass.GetComponent<Collider2D>().enabled);

        UseOn(doorLock.requiredEntity, doorLock.gameObject);
        Assert.True(Triggered(doorLock, "Open"));
        Host.Run(1.6f);
        Assert.False(doorLock.gameObject.activeSelf);
        // After the lock opens and is gone, the room animator must hold exactly two triggers.
        Assert.Equal(2, level.roomAnimator.triggers.Count);
    }

    [Fact]
    public void L24_ItemIntoTheHole()
    {
        LevelController p = Level(24);
        Level024Hole hole = Add<Level024Hole>(p, "Hole");
        hole.requiredEntity = Add<Entity>(p, "Item");
        hole.animator = hole.gameObject.AddComponent<Animator>();
        hole.useSound = new AudioClip("Use");
        hole.magicSound = new AudioClip("Magic");
        LevelController level = Load(p);
        hole = In(level, hole);

        // Tapping the hole with nothing in hand must not trigger Pickup.
        Tap(hole.gameObject);
        Assert.False(Triggered(hole, "Pickup"));
        Pick(hole.requiredEntity);
        UseOn(hole.requiredEntity, hole.gameObject);
        Assert.True(Triggered(hole, "Pickup") && !Has(hole.requiredEntity));
        // The use sound plays at once. The magic sound follows only after a delay covered by the
        // 1.4 s run.
        Assert.True(Played(hole.useSound) && !Played(hole.magicSound));
        Host.Run(1.4f);
        Assert.True(Played(hole.magicSound));
    }

    [Fact]
    public void L25_GongsSpellTheCode()
    {
        LevelController p = Level(25);
        Level025Controller code = p.gameObject.AddComponent<Level025Controller>();
        // The code is "AB", and each gong below enters one character of it.
        code.validPassword = "AB";
        code.extraFireParticle = Add(p, "Fire").AddComponent<ParticleSystem>();
        code.extraFireParticle.playOnAwake = false;
        code.errorSound = new AudioClip("Error");
        Entity hammer = Add<Entity>(p, "Hammer");
        foreach (char c in "AB")
        {
            Level025Gong gong = Add<Level025Gong>(p, "Gong" + c);
            gong.gameObject.AddComponent<Animator>();
            // Both gongs require the same hammer entity, so selecting a.requiredEntity selects the
            // hammer used on gong B.
            gong.requiredEntity = hammer;
            gong.controller = p;
            gong.passwordChar = c.ToString();
            gong.levelController = code;
        }
        LevelController level = Load(p);
        Level025Gong a = Find<Level025Gong>(level, "GongA"), b = Find<Level025Gong>(level, "GongB");

        // Tapping gong B before the hammer is held must not trigger Hit.
        Tap(b.gameObject);
        Assert.False(Triggered(b, "Hit"));
        Pick(In(level, hammer));
        Select(a.requiredEntity);
        Tap(b.gameObject);
        Assert.True(Triggered(b, "Hit"));
        // LockLevel makes the other gong unreachable until UnlockLevel.
        b.SendMessage("LockLevel");
        Assert.False(Host.Reachable(a.gameObject));
        // Entering "B" first is wrong for "AB", so the error sound plays and the extra fire
        // particle starts.
        b.SendMessage("EnterPassword");
        b.SendMessage("UnlockLevel");
        Assert.True(Host.Reachable(a.gameObject));
        Assert.True(level.GetComponent<Level025Controller>().extraFireParticle.isPlaying && Played(code.errorSound));
        // Entering A and then B completes the code. Only the second entry opens the level.
        Tap(a.gameObject);
        a.SendMessage("EnterPassword");
        Assert.False(Opened(level));
        b.SendMessage("EnterPassword");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L26_BoxCoffeeGuardAndCard()
    {
        LevelController p = Level(26);
        Level026Box box = Add<Level026Box>(p, "Box");
        box.boxOpened = Add(p, "BoxOpened");
        box.pills = Add<Entity>(p, "Pills").gameObject;
        Level026CoffeeMachine machine = Add<Level026CoffeeMachine>(p, "Machine");
        machine.requiredEntity = Add<Entity>(p, "Coin");
        machine.coinsAnimator = machine.gameObject.AddComponent<Animator>();
        Entity coffee = Add<Entity>(p, "Coffee");
        // The coffee entity starts disabled, so it cannot be picked up until the machine has
        // finished.
        coffee.enabled = false;
        machine.coffee = coffee.gameObject;
        Level026Hitman guard = Add<Level026Hitman>(p, "Guard");
        guard.gameObject.AddComponent<Animator>();
        guard.requiredEntity = coffee;
        guard.z = Add(p, "Z");
        guard.card = Add<Entity>(p, "Card").gameObject;
        Level026CardLock cardLock = Add<Level026CardLock>(p, "CardLock");
        cardLock.requiredEntity = guard.card.GetComponent<Entity>();
        cardLock.cardViewAnimator = Add<Level026CardView>(p, "CardView").gameObject.AddComponent<Animator>();
        cardLock.cardViewAnimator.GetComponent<Level026CardView>().cardLock = cardLock;
        cardLock.hitman = guard.gameObject;
        cardLock.controller = p;
        foreach (GameObject hidden in new[] { box.boxOpened, box.pills, guard.z, guard.card }) hidden.SetActive(false);
        LevelController level = Load(p);
        box = In(level, box);
        machine = In(level, machine);
        guard = In(level, guard);
        cardLock = In(level, cardLock);
        coffee = guard.requiredEntity;

        Tap(box.gameObject);
        // A tap on the box hides it and shows the opened box and the pills.
        Assert.True(!box.gameObject.activeSelf && box.pills.activeSelf && box.boxOpened.activeSelf);
        Pick(machine.requiredEntity);
        UseOn(machine.requiredEntity, machine.gameObject);
        Assert.True(Triggered(machine, "Insert"));
        // Picking the coffee right after the coin goes in must fail. It is still disabled at 1.6 s
        // and has reached a local y of 0.212 by 2.1 s.
        Pick(coffee);
        Assert.False(Has(coffee));
        Host.Run(1.6f);
        Assert.False(coffee.enabled);
        Host.Run(0.5f);
        Assert.Equal(0.212f, coffee.transform.localPosition.y, 3);
        Pick(coffee);
        UseOn(coffee, guard.gameObject);
        Assert.True(Triggered(guard, "Drink"));
        // ShowZ is sent to the guard and must turn the Z on.
        guard.SendMessage("ShowZ");
        Assert.True(guard.z.activeSelf);
        Pick(cardLock.requiredEntity);
        UseOn(cardLock.requiredEntity, cardLock.gameObject);
        Assert.True(Triggered(cardLock.cardViewAnimator, "Use"));
        // OnLockOpened is sent to the card view. 1.1 s later the level is open and the guard has
        // moved to a local x of 2.2.
        cardLock.cardViewAnimator.SendMessage("OnLockOpened");
        Host.Run(1.1f);
        Assert.True(Opened(level));
        Assert.Equal(2.2f, guard.transform.localPosition.x, 3);
    }

    [Fact]
    public void L27_PicturePuzzle()
    {
        LevelController p = Level(27);
        Level027Picture picture = Add<Level027Picture>(p, "Picture");
        Level027MiniGame mini = Add<Level027MiniGame>(p, "MiniGame");
        picture.miniGameAnimator = mini.gameObject.AddComponent<Animator>();
        mini.picture = picture;
        mini.controller = p;
        mini.parts = new Level027PicturePart[2];
        for (int i = 0; i < 2; i++)
        {
            Level027PicturePart part = mini.parts[i] = Add<Level027PicturePart>(mini, "Part" + i);
            // Part i starts at x 0.5 + i with target x i, so each part sits 0.5 to the right of
            // its target.
            part.transform.localPosition = new Vector3(0.5f + i, 0f, 0f);
            part.targetPosition = new Vector2(i, 0f);
            part.controller = mini;
        }
        LevelController level = Load(p);
        mini = In(level, mini);

        Tap(Find(level, "Picture"));
        // Two taps on the picture show and then hide the mini game.
        Tap(Find(level, "Picture"));
        Assert.Equal(new[] { "Show", "Hide" }, mini.GetComponent<Animator>().triggers);
        // A drag of -0.3 leaves part 0 at x 0.2, which does not count as placed. A further -0.2
        // reaches 0, placing it and turning off its collider.
        Host.DragBy(mini.parts[0].gameObject, new Vector2(-0.3f, 0f));
        Assert.False(mini.parts[0].IsPlaced());
        Host.DragBy(mini.parts[0].gameObject, new Vector2(-0.2f, 0f));
        Assert.True(mini.parts[0].IsPlaced() && !mini.parts[0].GetComponent<Collider2D>().enabled);
        // Place must wait until every part is placed, so one placed part is not enough.
        Assert.False(Triggered(mini, "Place"));
        Host.DragBy(mini.parts[1].gameObject, new Vector2(-0.5f, 0f));
        // Part 1 moves from 1.5 to exactly 1, and the placed part's local z is set to -0.005.
        Assert.Equal(new Vector3(1f, 0f, -0.005f), mini.parts[1].transform.localPosition);
        Assert.True(Triggered(mini, "Place"));
        // A tap on the picture after solving adds a third trigger.
        Tap(Find(level, "Picture"));
        Assert.Equal(3, mini.GetComponent<Animator>().triggers.Count);
        mini.SendMessage("OpenRoom");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L28_BucketGarbageMatchesInOrder()
    {
        LevelController p = Level(28);
        Level028Table table = Add<Level028Table>(p, "Table");
        table.levelController = p;
        table.bucketEntity = Add<Entity>(p, "Bucket");
        table.garbageEntity = Add<Entity>(p, "Garbage");
        table.matchesEntity = Add<Entity>(p, "Matches");
        table.bucketAnimator = Add(p, "BucketView").AddComponent<Animator>();
        table.garbageAnimator = Add(p, "GarbageView").AddComponent<Animator>();
        Level028Matches matches = Add<Level028Matches>(p, "MatchesView");
        table.matchesAnimator = matches.gameObject.AddComponent<Animator>();
        matches.levelController = p;
        matches.fire = Add(p, "Fire");
        matches.warning = Add(p, "Warning");
        matches.fire.SetActive(false);
        matches.warning.SetActive(false);
        matches.table = table.gameObject;
        LevelController level = Load(p);
        table = In(level, table);
        matches = In(level, matches);
        // The items are listed as matches, garbage, bucket. Using them in that order is rejected
        // and both stay in hand, while the reverse order is accepted.
        Entity[] items = { table.matchesEntity, table.garbageEntity, table.bucketEntity };
        foreach (Entity item in items) Pick(item);

        UseOn(items[0], table.gameObject);
        UseOn(items[1], table.gameObject);
        Assert.True(Has(items[0]) && Has(items[1]));
        UseOn(items[2], table.gameObject);
        UseOn(items[1], table.gameObject);
        UseOn(items[0], table.gameObject);
        Assert.True(Triggered(table.garbageAnimator, "Place") && Triggered(table.matchesAnimator, "Use"));
        Assert.True(scene.inventory.cells.All(c => c.isEmpty()));
        // OnUsed lights the fire. The warning appears between 2.9 s and 3.1 s, before the level
        // opens.
        matches.SendMessage("OnUsed");
        Assert.True(matches.fire.activeSelf);
        Host.Run(2.9f);
        Assert.False(matches.warning.activeSelf);
        Host.Run(0.2f);
        Assert.True(matches.warning.activeSelf && !Opened(level));
        // By 4.2 s the level is open and the table has moved to a local x of -2.2.
        Host.Run(1.1f);
        Assert.True(Opened(level));
        Assert.Equal(-2.2f, table.transform.localPosition.x, 3);
    }

    [Fact]
    public void L29_FourWeightsDropTheChest()
    {
        LevelController p = Level(29);
        Level029Chest chest = Add<Level029Chest>(p, "Chest");
        Entity[] weights = Enumerable.Range(1, 4).Select(i => Add<Entity>(p, "Weight" + i)).ToArray();
        Animator[] views = Enumerable.Range(1, 4).Select(i => Add(p, "WeightView" + i).AddComponent<Animator>()).ToArray();
        chest.weigh01 = weights[0];
        chest.weigh02 = weights[1];
        chest.weigh03 = weights[2];
        chest.weigh04 = weights[3];
        chest.weigh01Animator = views[0];
        chest.weigh02Animator = views[1];
        chest.weigh03Animator = views[2];
        chest.weigh04Animator = views[3];
        MagicHole door = Add<MagicHole>(p, "Door");
        door.enabled = false;
        chest.door = door.GetComponent<SpriteRenderer>();
        chest.doorBrokenDrawable = new Sprite("DoorBroken");
        chest.particlesEffect = Add(p, "Particles");
        chest.particlesEffect.SetActive(false);
        Level029Lever lever = Add<Level029Lever>(p, "Lever");
        lever.gameObject.AddComponent<Animator>();
        lever.controller = p;
        Entity stone = Add<Entity>(p, "Stone");
        LevelController level = Load(p);
        chest = In(level, chest);
        stone = In(level, stone);
        // The weights are used in the order 3, 1, 4, 2 to show that the chest accepts them in any
        // order.
        weights = new[] { chest.weigh03, chest.weigh01, chest.weigh04, chest.weigh02 };
        foreach (Entity item in weights.Concat(new[] { stone })) Pick(item);

        // The stone is rejected and stays in the inventory.
        UseOn(stone, chest.gameObject);
        Assert.True(Has(stone));
        foreach (Entity weight in weights) UseOn(weight, chest.gameObject);
        // Each weight view must have recorded exactly one Move.
        Assert.True(new[] { chest.weigh01Animator, chest.weigh02Animator, chest.weigh03Animator, chest.weigh04Animator }
            .All(a => a.triggers.SequenceEqual(new[] { "Move" })));
        // Between 0.9 s and 1.1 s the door switches to the broken sprite, its MagicHole is enabled
        // and the particles show.
        Host.Run(0.9f);
        Assert.False(chest.door.GetComponent<MagicHole>().enabled);
        Host.Run(0.2f);
        Assert.True(chest.door.GetComponent<MagicHole>().enabled && chest.particlesEffect.activeSelf);
        Assert.Same(chest.doorBrokenDrawable, chest.door.sprite);
        Host.Run(1.1f);
        // 2.2 s after the last weight the chest sits at a local y of -12.
        Assert.Equal(-12f, chest.transform.localPosition.y, 3);
        Tap(Find(level, "Lever"));
        // Two lever taps must record a single On, and OpenRoom alone must open the level.
        Tap(Find(level, "Lever"));
        Assert.Single(Find<Animator>(level, "Lever").triggers, "On");
        Find(level, "Lever").SendMessage("OpenRoom");
        Assert.True(Opened(level));
    }

    [Fact]
    public void L30_ColourCode()
    {
        LevelController p = Level(30);
        Level030Controller code = Add<Level030Controller>(p, "Colours");
        // The code is "RGB", and each button sends its one colour letter to the controller.
        code.validPassword = "RGB";
        code.combinationAnimator = code.gameObject.AddComponent<Animator>();
        code.controller = p;
        code.errorSound = new AudioClip("Error");
        foreach (char c in "RGB")
        {
            Level030Button button = Add<Level030Button>(p, "Button" + c);
            button.color = c.ToString();
            button.controller = code;
        }
        LevelController level = Load(p);
        code = In(level, code);
        System.Action<string> press = colours => { foreach (char c in colours) Tap(Find(level, "Button" + c)); };

        Tap(Find(level, "Colours"));
        Assert.True(Triggered(code.combinationAnimator, "Show"));
        // "RB" skips G, so the error sound must play.
        press("RB");
        Assert.True(Played(code.errorSound));
        // The played list is cleared so that the check after "RGB" sees only sounds from that
        // attempt.
        Host.Played.Clear();
        press("RGB");
        Assert.True(Opened(level) && !Played(code.errorSound));
        // Once the doors are set opened, further presses, even wrong ones such as "BB", must play
        // no error.
        level.roomAnimator.SendMessage("SetDoorsOpened");
        press("BB");
        Assert.False(Played(code.errorSound));
    }
}
