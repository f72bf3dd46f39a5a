/*
 * Plays the game end to end through the Play helper on the stubbed UnityEngine. Each test calls
 * Play.Load first, then acts with simulated keys, clicks, pointing and frame steps, and asserts on
 * scene objects, inventories, areas and MainLoop statics. Objects are found by name with Play.Find
 * or by type with Play.All. A destroyed object is checked with == null, which the stub's Object
 * operator makes true after destruction. Every test ends with Play.NoExceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>
/// One short test a job of shared/JOBS.md, through the host's scene.
/// </summary>
public class JobTests
{
    [Fact]
    public void NewGameSetsGlobalsSpawnsTheArtificerAndCastsTheAreasAroundHim()
    {
        Play.Load();
        Assert.Equal("Artificer", Play.A.name);
        Assert.NotNull(MainLoop.fm);
        Assert.NotNull(MainLoop.msg);
        // A new game holds nine areas, and all of them must be active.
        Assert.Equal(9, MainLoop.m.areas.Count);
        Assert.All(MainLoop.m.areas.Values, a => Assert.True(a.active));
        // The start area is looked up by the key generateKey makes from the Artificer's position,
        // and its single shuttle form must lie 1 to 6 units from him.
        Area start = MainLoop.m.areas[new MapCoord(Play.A.transform.position).generateKey()];
        Form shuttle = start.allForms.Single(f => f is Shuttle.ShuttleForm);
        Assert.InRange((shuttle.linkedObject.transform.position - Play.A.transform.position).magnitude, 1f, 6f);
        Form[] cast = MainLoop.m.areas.Values.SelectMany(a => a.allForms).ToArray();
        Assert.True(cast.Length > 20);
        Assert.All(cast, f => Assert.True(f.linkedObject != null));
        Assert.Contains(cast, f => f is WailwoodBranch.WailwoodBranchForm);
        Play.NoExceptions();
    }

    [Fact]
    public void CrossingIntoAnotherAreaLoadsTheNewRingAndUnloadsTheFarOnes()
    {
        Play.Load();
        // The west area and one of its forms are kept here so that they can be checked after the
        // area unloads.
        Area west = MainLoop.m.areas["-1,0"];
        Form far = west.allForms[0];
        Vector3 kept = new Vector3(far.x, far.y, far.z);
        Plant removed = west.allForms.Select(f => f.linkedObject.GetComponent<Plant>()).First(p => p != null);
        // A left click removes this plant, so its form must later be missing from the west area's
        // list.
        Play.Click(removed.gameObject);
        // Starting at x 48 and walking east for 30 frames crosses into the next area. Three new
        // areas join the nine, giving 12 entries, because unloaded areas stay in the dictionary
        // but become inactive.
        Play.A.transform.position = new Vector3(48, 0, 0);
        Play.Key(KeyCode.D, 30);
        Assert.Equal(12, MainLoop.m.areas.Count);
        Assert.True(MainLoop.m.areas["2,0"].active);
        Assert.False(west.active);
        // Unloading destroys the form's object but keeps its stored coordinates, checked to within
        // 0.01.
        Assert.True(far.linkedObject == null);
        Assert.True((kept - new Vector3(far.x, far.y, far.z)).magnitude < 0.01f);
        Assert.DoesNotContain(removed.linkedForm, west.allForms);
        // An area's scene object is named Area followed by its key, so the unloaded west one is
        // gone and the new east one exists.
        Assert.Null(Play.Find("Area-1,0"));
        Assert.NotNull(Play.Find("Area2,0"));

        // Clay spawned at x 45 and moved to x 55 must be listed under area 1,0 after two frames. A
        // stone moved to (5,0,5) must be listed under area 0,0 after one frame.
        Clay clay = Play.Spawn<Clay>(Clay.prefabPath, 45, 0);
        clay.transform.position = new Vector3(55, 0, 0);
        Play.Frames(2);
        Form clayForm = clay.linkedForm;
        Assert.Contains(clayForm, MainLoop.m.areas["1,0"].allForms);
        Form moved = MainLoop.m.areas["2,0"].allForms.First(f => f is Stone.StoneForm);
        moved.linkedObject.transform.position = new Vector3(5, 0, 5);
        Play.Frames(1);
        Assert.Contains(moved, MainLoop.m.areas["0,0"].allForms);
        // Placing the Artificer far east and then far west unloads and reloads area 0,0. The stone
        // must come back at the position it was moved to, within 0.01.
        Play.Place(new Vector3(200, 0, 0));
        Play.Place(new Vector3(-100, 0, 0));
        Assert.True((moved.linkedObject.transform.position - new Vector3(5, 0, 5)).magnitude < 0.01f);
        // Back at the origin exactly one Clay exists; it must be the very object spawned above,
        // still at x 55.
        Play.Place(Vector3.zero);
        Assert.Same(clay, Play.All<Clay>().Single());
        Assert.Equal(new Vector3(55, 0, 0), clay.transform.position);
        // Placing the Artificer at x 400 must make area 4,0 the current one.
        Play.Place(new Vector3(400, 0, 0));
        Assert.Same(MainLoop.m.areas["4,0"], MainLoop.m.currentArea);
        Play.NoExceptions();
    }

    [Fact]
    public void AxesWalkAndFlipTheArtificerAndKeysMoveTheCameraAndAttack()
    {
        Play.Load();
        Transform sprite = Play.A.transform.Find("Sprite");
        Transform effect = Play.A.transform.Find("Attack").Find("AttackEffect");
        Play.Key(KeyCode.A, 10);
        // Ten frames of A must move x by 0.1·√2 per frame: −10 × 0.1 × 1.414 ≈ −1.414, compared to
        // three decimals.
        Assert.Equal(-10 * 0.1f * Mathf.Sqrt(2), Play.A.transform.position.x, 3);
        // Walking left mirrors the Sprite child to localScale.x −1 and moves the attack effect to
        // negative x. A single frame of D flips both back.
        Assert.Equal(-1, sprite.localScale.x);
        Assert.True(effect.localPosition.x < 0);
        Play.Key(KeyCode.W, 10);
        // Ten frames of W must bring z above 1.3.
        Assert.True(Play.A.transform.position.z > 1.3f);
        Play.Key(KeyCode.D);
        Assert.Equal(1, sprite.localScale.x);
        Assert.True(effect.localPosition.x > 0);

        float y = Play.Find("MainCamera").transform.position.y;
        // Five frames of X raise the camera by 0.5, which is 0.1 a frame, and five frames of C
        // bring it back to the starting height.
        Play.Key(KeyCode.X, 5);
        Assert.Equal(y + 0.5f, Play.Find("MainCamera").transform.position.y, 3);
        Play.Key(KeyCode.C, 5);
        Assert.Equal(y, Play.Find("MainCamera").transform.position.y, 3);
        Play.Key(KeyCode.Z);
        // Z must fire the Attack trigger on the Sprite's Animator.
        Assert.Contains("Attack", sprite.GetComponent<Animator>().triggers);
        Play.NoExceptions();
    }

    [Fact]
    public void ClickedItemsGoToTheQuickSlotsThenTheBackpackAndStack()
    {
        Play.Load();
        Play.PickUp<Item>(Stone.prefabPath);
        Play.PickUp<Item>(Stone.prefabPath);
        // A second stone stacks onto the first in QuickSlot0, giving a stack size of 2, instead of
        // taking a new slot.
        Assert.Equal(2, Play.Slot("QuickSlot0").i.stackSize);
        Assert.Single(Play.A.qsInv.allItems);

        // With QuickSlot0 holding the stones, nine axes fill QuickSlot1 to QuickSlot9 and the
        // tenth goes to backpack slot 0. The quick slots are then full, yet the Artificer still
        // has a free slot.
        for (int i = 0; i < 10; i++) Play.PickUp<Item>(StoneAxe.prefabPath);
        Assert.Equal("stoneaxe", Play.Slot("QuickSlot9").i.itemType);
        Item last = Play.A.bpInv.slotList[0].i;
        Assert.Equal("stoneaxe", last.itemType);
        Assert.Contains(last, Play.A.bpInv.allItems);
        Assert.True(Play.A.qsInv.isFull());
        Assert.True(Play.A.hasAtLeastOneFreeSlot());

        // An item six units away is clicked. Within 40 frames it must sit in backpack slot 1,
        // right after the axe in slot 0.
        Item far = Play.Spawn<Item>("Prefabs/Items/Resources/Paper", 6, 0);
        Play.Click(far.gameObject);
        Play.Frames(40);
        Assert.Same(far, Play.A.bpInv.slotList[1].i);

        // A brick eight units away is clicked, then S is pressed five frames later. After 60 more
        // frames the brick must still be outside any inventory.
        Item away = Play.Spawn<Item>("Prefabs/Items/Resources/Brick", -8, 0);
        Play.Click(away.gameObject);
        Play.Frames(5);
        Play.Key(KeyCode.S);
        Play.Frames(60);
        Assert.Null(away.insideInventory);
        Play.NoExceptions();
    }

    [Fact]
    public void BackpackTogglesAndSlotsPickPutStackSwapAndDropOnTheGround()
    {
        Play.Load();
        // The backpack UI starts hidden, and each E press toggles it.
        GameObject ui = Play.A.bpInv.ArtificerInventoryUI;
        Assert.False(ui.activeSelf);
        Play.Key(KeyCode.E);
        Assert.True(ui.activeSelf);

        Play.PickUp<Item>(Stone.prefabPath, 3);
        Item axe = Play.PickUp<Item>(StoneAxe.prefabPath);
        ItemSlotUI first = Play.Slot("QuickSlot0"), empty = Play.A.bpInv.slotList[3];
        // Clicking a filled slot lifts its whole stack into draggedItem. Clicking the empty
        // backpack slot 3 then puts all three stones there and clears draggedItem.
        Play.Click(first.gameObject);
        Assert.Equal("basicStone", Play.A.draggedItem.itemType);
        Input.mousePosition += new Vector3(100, 50, 0);
        Play.Click(empty.gameObject);
        Assert.Equal("3", empty.stackText.text);
        Assert.Null(Play.A.draggedItem);

        // A single dragged item shows an empty stack count. Clicking a filled slot while holding
        // an item swaps them: the axe lands in slot 3, showing no count, and the stones become the
        // dragged stack of 3.
        Play.Click(Play.Slot("QuickSlot1").gameObject);
        Assert.Equal("", Play.Find("DraggedStackText").GetComponent<Text>().text);
        Play.Click(empty.gameObject);
        Assert.Same(axe, empty.i);
        Assert.Equal("", empty.stackText.text);
        Assert.Equal("basicStone", Play.A.draggedItem.itemType);
        Assert.Equal("3", Play.Find("DraggedStackText").GetComponent<Text>().text);
        // The dragged item's localPosition must equal the (100,50,0) that was added to the mouse
        // position above.
        Assert.Equal(new Vector3(100, 50, 0), Play.Find("DraggedItem").transform.localPosition);

        Item dragged = Play.A.draggedItem;
        // Mouse0 over the ground at (3,0,3) drops the dragged stones: they leave the inventory,
        // lose their parent and get their collider back. After 60 frames they must lie within 0.05
        // of the Artificer's position minus one on z, not at the pointed spot.
        Play.Point(Play.Find("Ground"), new Vector3(3, 0, 3));
        Play.Key(KeyCode.Mouse0);
        Assert.Null(Play.A.draggedItem);
        Assert.Null(dragged.insideInventory);
        Assert.Null(dragged.transform.parent);
        Assert.Same(axe, empty.i);
        Assert.True(dragged.GetComponent<BoxCollider>().enabled);
        Play.Frames(60);
        Assert.True((Play.A.transform.position + new Vector3(0, 0, -1) - dragged.transform.position).magnitude < 0.05f);

        Play.Key(KeyCode.E);
        Assert.False(ui.activeSelf);
        Play.NoExceptions();
    }

    [Fact]
    public void NumberKeysAndTheWheelPickTheActiveSlotAndItem()
    {
        Play.Load();
        Play.PickUp<Item>(Stone.prefabPath);
        Item axe = Play.PickUp<Item>(StoneAxe.prefabPath);
        // Alpha2 selects QuickSlot1, making the axe there the active item. The object named Test
        // is moved onto the active slot.
        Play.Key(KeyCode.Alpha2);
        Assert.Same(Play.Slot("QuickSlot1"), QuickSlots.activeSlot);
        Assert.Same(axe, Play.A.activeItem);
        Assert.Equal(QuickSlots.activeSlot.transform.position, Play.Find("Test").transform.position);
        // A scroll of −1 steps back to QuickSlot0 and its stone, and the ItemInHand renderer takes
        // that item's sprite.
        Input.Scroll(-1);
        Play.Frames(1);
        Assert.Same(Play.Slot("QuickSlot0"), QuickSlots.activeSlot);
        Assert.Equal("basicStone", Play.A.activeItem.itemType);
        Assert.Same(Play.A.activeItem.s.sprite, Play.Find("ItemInHand").GetComponent<SpriteRenderer>().sprite);
        // Clicking the active slot lifts its stone into the drag, so no item stays active. Alpha5
        // then selects the empty QuickSlot4, again with no active item, and Test follows it.
        Play.Click(Play.Slot("QuickSlot0").gameObject);
        Assert.Null(Play.A.activeItem);
        Play.Key(KeyCode.Alpha5);
        Assert.Null(Play.A.activeItem);
        Assert.Equal(Play.Slot("QuickSlot4").transform.position, Play.Find("Test").transform.position);
        Play.NoExceptions();
    }

    [Fact]
    public void HoldingTheRightButtonOnAPlantInReachResearchesItForBiologyPoints()
    {
        Play.Load();
        Snakeweed weed = Play.Spawn<Snakeweed>(Snakeweed.prefabPath, 2, 0);
        // Pointing at a plant in reach for one frame must set the research hover flag and switch
        // to the research cursor.
        Play.Point(weed.gameObject);
        Play.Frames(1);
        Assert.True(MainLoop.mouseHoverOnResearch);
        Assert.Same(MainLoop.researchCursor, Cursor.texture);
        // Holding the right button for 70 frames researches the plant. Its type joins
        // researchedItems and Biology gains 2, so a second plant brings the total to 4.
        Play.Key(KeyCode.Mouse1, 70);
        Assert.Contains("snakeweed", Play.A.researchedItems);
        Assert.Equal(2, Play.A.researchPoints["Biology"]);
        // Both messages are matched as exact substrings, rich-text colour tag included.
        Assert.Contains("You've researched Snakeweed!", Play.Message());
        Assert.Contains("Gained <color=#00FF00>2 Biology </color>research points!", Play.Message());

        LivingBramble bramble = Play.Spawn<LivingBramble>(LivingBramble.prefabPath, -3, 0);
        Play.Point(bramble.gameObject);
        Play.Key(KeyCode.Mouse1, 70);
        Assert.Equal(4, Play.A.researchPoints["Biology"]);
        Assert.Contains("You've researched Living Bramble!", Play.Message());
        // Pointing at nothing must clear the hover flag on the next frame.
        Play.Point(null);
        Play.Frames(1);
        Assert.False(MainLoop.mouseHoverOnResearch);
        Play.NoExceptions();
    }

    [Fact]
    public void ResearchScreenShowsABookmarksIconsAndPansAndHoversThem()
    {
        Play.Load();
        GameObject background = Play.Find("Background");
        // Before R opens the research screen, clicking the Survival bookmark must add no icons.
        // After R, the same click shows four icons.
        Play.Click(Play.Find("Survival"));
        Assert.Equal(0, Play.Find("ResearchIcons").transform.childCount);
        Play.Key(KeyCode.R);
        Assert.True(background.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Play.Find("Survival").GetComponent<SpriteRenderer>().enabled);
        Play.Click(Play.Find("Survival"));
        Transform icons = Play.Find("ResearchIcons").transform;
        Assert.Equal(4, icons.childCount);
        GameObject heat = Play.Find("Heat Treatment");
        Assert.Equal(new Vector3(200, 100, 0), heat.transform.localPosition);
        // Heat Treatment must have exactly one child, the tooltip looked up further down.
        Assert.Single(heat.transform.Cast<Transform>());

        // Mouse0 is held on the background while the mouse moves 10 units a frame for 5 frames.
        // That drag must shift the icon from x 200 to 191; closing with R then hides the
        // background and removes every icon.
        Play.Point(background);
        Input.Press(KeyCode.Mouse0);
        for (int i = 0; i < 5; i++)
        {
            Input.mousePosition += new Vector3(10, 0, 0);
            Play.Frames(1);
        }
        Input.Release(KeyCode.Mouse0);
        Play.Frames(1);
        Assert.Equal(new Vector3(200 - 9, 100, 0), heat.transform.localPosition);

        Play.Point(heat);
        Play.Frames(1);
        Assert.Equal("Heat Treatment", heat.transform.Find("Heat TreatmentToolTip").GetComponent<Text>().text);
        Play.Key(KeyCode.R);
        Assert.False(background.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, icons.childCount);
        Play.NoExceptions();
    }

    [Fact]
    public void MessageBarAppendsLinesAndScrollsOneOutEveryLineTime()
    {
        Play.Load();
        MainLoop.showMessage("one");
        MainLoop.showMessage("two");
        // Two messages give three lines: an empty one, then one, then two. Each span of 5·60+2
        // frames must drop the top line, leaving one and two, then only two.
        Assert.Equal("\none\ntwo", Play.Message());
        Play.Frames(5 * 60 + 2);
        Assert.Equal("one\ntwo", Play.Message());
        Play.Frames(5 * 60 + 2);
        Assert.Equal("two", Play.Message());
        Play.NoExceptions();
    }

    [Fact]
    public void StatusBarRebuildsTheHealthCellsWhenHpChanges()
    {
        Play.Load();
        Transform health = Play.Find("HealthBar").transform;
        // The bars start with ten health cells and ten sanity cells. A damage array with only 2.5
        // blunt set must leave eight health cells after one frame.
        Assert.Equal(10, health.childCount);
        Assert.Equal(10, Play.Find("SanityBar").transform.childCount);
        float[] dmg = Damage.initDamageArray();
        dmg[(int)Damage.DamageType.Blunt] = 2.5f;
        Play.A.damageMob(dmg);
        Play.Frames(1);
        Assert.Equal(8, health.childCount);
        Play.NoExceptions();
    }

    [Fact]
    public void TheShuttleCraftsAnAxeFromABranchAndAStoneIntoItsResultSlot()
    {
        Play.Load();
        Shuttle shuttle = Play.All<Shuttle>().Single();
        // The Artificer is put one unit off the shuttle on both x and z. He then picks up a branch
        // into QuickSlot0, two stones that stack in QuickSlot1, and a potion.
        Play.Place(shuttle.transform.position + new Vector3(-1, 0, -1));
        Play.PickUp<Item>(WailwoodBranch.prefabPath);
        Play.PickUp<Item>(Stone.prefabPath);
        Play.PickUp<Item>(Stone.prefabPath);
        Play.PickUp<Item>(ThrowablePotion.prefabPath);
        Play.Click(shuttle.gameObject);
        Text title = Play.Find("CraftingTitle").GetComponent<Text>();
        // The crafting title is the recipe name followed by Yes or No: the axe can be made now,
        // the pick cannot.
        Assert.Equal("Improvised AxeYes", title.text);
        Assert.True(Play.A.bpInv.ArtificerInventoryUI.activeSelf);
        Play.Click(Play.Find("ArrowRight"));
        Assert.Equal("Improvised PickNo", title.text);
        Play.Click(Play.Find("ArrowLeft"));
        // Crafting uses up the branch and one stone, so QuickSlot0 empties and QuickSlot1 keeps a
        // single stone. The new axe waits in ResultSlot with its collider off, and the title turns
        // to No.
        Play.Click(Play.Find("CraftButton"));

        ItemSlotUI result = Play.Slot("ResultSlot");
        Item axe = result.i;
        Assert.IsType<StoneAxe>(axe);
        Assert.False(axe.GetComponent<BoxCollider>().enabled);
        Assert.Equal("Improvised AxeNo", title.text);
        Assert.Equal(new[] { "basicStone", "throwablePotion" }, Play.A.getAllItems().Select(i => i.itemType));
        Assert.Equal(1, Play.Slot("QuickSlot1").i.stackSize);
        Assert.Null(Play.Slot("QuickSlot0").i);
        // While the result slot is still taken, a second craft must do nothing. The same axe stays
        // and the new branch is not used, so three items remain.
        Play.PickUp<Item>(WailwoodBranch.prefabPath);
        Play.Click(Play.Find("CraftButton"));
        Assert.Same(axe, result.i);
        Assert.Equal(3, Play.A.getAllItems().Count);
        // Clicking the result slot lifts the axe into the drag; E then closes the crafting screen.
        Play.Click(result.gameObject);
        Assert.IsType<StoneAxe>(Play.A.draggedItem);
        Play.Key(KeyCode.E);
        Assert.False(Play.Find("CraftingTitle") != null);
        // The shuttle's own inventory has no slots while closed and one while the crafting screen
        // is open. A second click on the shuttle closes the screen and empties it again.
        ShuttleInventory stored = shuttle.transform.Find("ShuttleInventory").GetComponent<ShuttleInventory>();
        Assert.Empty(stored.slotList);
        Play.Click(shuttle.gameObject);
        Assert.Single(stored.slotList);
        Play.Click(shuttle.gameObject);
        Assert.False(Play.Find("CraftingTitle") != null);
        Assert.Empty(stored.slotList);
        Play.NoExceptions();
    }

    [Fact]
    public void TheCauldronOpensConsumesADroppedItemAndFadesItsLiquid()
    {
        Play.Load();
        AlchemyCauldron pot = Play.Spawn<AlchemyCauldron>(AlchemyCauldron.prefabPath, 2, 2);
        Item stone = Play.PickUp<Item>(Stone.prefabPath);
        // Clicking the cauldron must open its screen together with the backpack.
        Play.Click(pot.gameObject);
        GameObject cauldron = Play.Find("Cauldron");
        Assert.True(cauldron.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Play.A.bpInv.ArtificerInventoryUI.activeSelf);
        // The stone is lifted from QuickSlot0 and the cauldron is clicked to drop it in. The stone
        // must be destroyed, the quick slots emptied, and a target colour other than white set.
        Play.Click(Play.Slot("QuickSlot0").gameObject);
        Play.Click(cauldron);
        Assert.True(stone == null);
        Assert.Empty(Play.A.qsInv.allItems);
        Vector3 target = cauldron.GetComponent<AlchemyCauldronUI>().targetColor;
        Assert.NotEqual(Vector3.one, target);
        // After 200 frames the Liquid colour must be within 0.01 of that target. E closes the
        // screen and turns the cauldron's collider off.
        Play.Frames(200);
        Color c = Play.Find("Liquid").GetComponent<SpriteRenderer>().color;
        Assert.True((new Vector3(c.r, c.g, c.b) - target).magnitude < 0.01f);
        Play.Key(KeyCode.E);
        Assert.False(cauldron.GetComponent<BoxCollider>().enabled);
        Play.NoExceptions();
    }

    [Fact]
    public void TheAxeFellsATreeForWoodThePickaxeChipsARockAndTheHandSwings()
    {
        Play.Load();
        TeslaTree tree = Play.Spawn<TeslaTree>(TeslaTree.prefabPath, 2, 0);
        Item axe = Play.PickUp<Item>(StoneAxe.prefabPath);
        int wood = Play.All<WailwoodWood>().Length;
        // One click on the tree with the axe puts the axe sprite in the hand. Within two frames it
        // must start the HandHitting state, move the held item off its rest position, and turn the
        // tree on y.
        Play.Click(tree.gameObject);
        Animator hand = Play.Find("Hand").GetComponent<Animator>();
        Transform held = Play.Find("ItemInHand").transform;
        Assert.Same(axe.s.sprite, held.GetComponent<SpriteRenderer>().sprite);
        Vector3 rest = held.localPosition;
        Play.Frames(2);
        Assert.True(hand.GetCurrentAnimatorStateInfo(0).IsName("HandHitting"));
        Assert.NotEqual(rest, held.localPosition);
        Assert.NotEqual(0, tree.transform.rotation.eulerAngles.y);
        // Ten more clicks and 60 frames must fell the tree and drop between 3 and 5 new wood.
        for (int i = 0; i < 10; i++) Play.Click(tree.gameObject);
        Play.Frames(60);
        Assert.True(tree == null);
        Assert.InRange(Play.All<WailwoodWood>().Length - wood, 3, 5);

        // Alpha2 selects QuickSlot1 before the pickaxe is picked up; the axe already holds
        // QuickSlot0, so the pickaxe lands in the chosen slot.
        Play.Key(KeyCode.Alpha2);
        Play.PickUp<Item>(StonePickaxe.prefabPath);
        Vector3 p = Play.A.transform.position;
        // A granite deposit is cast straight from a new form and placed three units east with
        // quantity 1. Five clicks start its fragment particles and add one stone on the next
        // frame, and five more destroy the rock.
        HarvastableRock rock = new GraniteDeposit.GraniteDepositForm().castForm().GetComponent<GraniteDeposit>();
        rock.transform.position = new Vector3(p.x + 3, 0, p.z);
        rock.quantity = 1;
        int stones = Play.All<Stone>().Length;
        for (int i = 0; i < 5; i++) Play.Click(rock.gameObject);
        Assert.True(rock.transform.Find("FragmentSystem").GetComponent<ParticleSystem>().isPlaying);
        Play.Frames(1);
        Assert.Equal(stones + 1, Play.All<Stone>().Length);
        for (int i = 0; i < 5; i++) Play.Click(rock.gameObject);
        Assert.True(rock == null);
        Play.NoExceptions();
    }

    [Fact]
    public void ALeftClickRemovesAPlant()
    {
        Play.Load();
        // A left click on a DottedAlgae plant already cast into the areas must destroy it at once,
        // without stepping any frames.
        Plant plant = Play.All<DottedAlgae>().First();
        Play.Click(plant.gameObject);
        Assert.True(plant == null);
        Play.NoExceptions();
    }

    [Fact]
    public void MonstersSenseChaseAndStrikeAndAKilledOneLandsAsItsCorpse()
    {
        Play.Load();
        // The monkey, six units away, must take the Artificer as aggro within two frames. The
        // Warniak, about 28.3 units away (√(20²+20²)), must not.
        SkullMonkey monkey = Play.Spawn<SkullMonkey>(SkullMonkey.prefabPath, 6, 0);
        Warniak warniak = Play.Spawn<Warniak>(Warniak.prefabPath, -20, 20);
        Centipede centipede = Play.Spawn<Centipede>("Prefabs/Monsters/Centipede", 0, -12);
        Vector3 wanderFrom = warniak.transform.position;
        Play.Frames(2);
        Assert.Same(Play.A.gameObject, monkey.aggro);
        Assert.Null(warniak.aggro);
        // After 200 frames the Artificer must have lost hp and played Damaged, and the Warniak
        // must have moved. The centipede, spawned at z −12, must have passed z −3.
        Play.Frames(200);
        Assert.True(Play.A.hp < 10);
        Assert.Contains("Damaged", Play.A.transform.Find("Sprite").GetComponent<Animator>().triggers);
        Assert.NotEqual(wanderFrom, warniak.transform.position);
        Assert.True(centipede.transform.position.z > -3);

        Play.Place(new Vector3(-30, 0, -30));
        monkey.transform.position = new Vector3(-28.5f, 0, -30);
        Play.Spawn<HarvastableRock>(Scene.graniteDepositPath, -26, -30);
        // With 0.1 hp and a slash resistance of −5, one click must kill the monkey, leaving
        // exactly one OssimianBody after 60 frames.
        monkey.hp = 0.1f;
        monkey.DamageResistances[(int)Damage.DamageType.Slash] = -5;
        Play.Click(monkey.gameObject);
        Play.Frames(60);
        Assert.True(monkey == null);
        Assert.Single(Play.All<OssimianBody>());

        Play.Frames(120);
        // The Warniak is set 1.5 units east of the Artificer and killed the same way. It must be
        // dead and must not move between 60 and 180 frames later.
        warniak.transform.position = Play.A.transform.position + new Vector3(1.5f, 0, 0);
        warniak.hp = 0.1f;
        warniak.DamageResistances[(int)Damage.DamageType.Slash] = -5;
        Play.Click(warniak.gameObject);
        Play.Frames(60);
        Vector3 still = warniak.transform.position;
        Play.Frames(120);
        Assert.True(warniak.dead);
        Assert.Equal(still, warniak.transform.position);
        Play.NoExceptions();
    }

    [Fact]
    public void TheArtificerRespawnsAtTheFixedPointWithTenHp()
    {
        Play.Load();
        // The Artificer reaches x 240 by way of x 140 rather than in a single placement.
        Play.Place(new Vector3(140, 0, 0));
        Play.Place(new Vector3(240, 0, 0));
        Play.A.hp = 1;
        // At 1 hp, a bramble spawned on the Artificer kills him. One frame later he must be back
        // with 10 hp, within 0.31 of (−37.19, 0.3, 0), with area −1,0 active and 2,0 inactive.
        Play.Spawn<LivingBramble>(LivingBramble.prefabPath, 240, 0);
        Play.Frames(1);
        Assert.Equal(10, Play.A.hp);
        Assert.True((Play.A.transform.position - new Vector3(-37.19f, 0.3f, 0)).magnitude < 0.31f);
        Assert.True(MainLoop.m.areas["-1,0"].active);
        Assert.False(MainLoop.m.areas["2,0"].active);
        Play.NoExceptions();
    }

    [Fact]
    public void TheBramblePiercesAndFoldsShutAndAShockFieldShocks()
    {
        Play.Load();
        LivingBramble bramble = Play.Spawn<LivingBramble>(LivingBramble.prefabPath, 0, 0);
        Play.Frames(1);
        // A bramble spawned on the Artificer must take 1 hp in one frame and start closing. Thirty
        // frames later every child must be rotated back to 0 on z.
        Assert.Equal(9, Play.A.hp);
        Assert.True(bramble.closing);
        Play.Frames(30);
        Assert.All(bramble.transform.Cast<Transform>(), t => Assert.Equal(0, t.localRotation.eulerAngles.z, 2));

        Play.Place(new Vector3(20, 0, 20));
        // A Tesla tree one unit away must fire Shocked on the Sprite's Animator within one frame.
        Play.Spawn<TeslaTree>(TeslaTree.prefabPath, 21, 20);
        Play.Frames(1);
        Assert.Contains("Shocked", Play.A.transform.Find("Sprite").GetComponent<Animator>().triggers);
        Play.NoExceptions();
    }

    [Fact]
    public void TheActivePotionIsThrownAtBareGroundAndShattersOnLanding()
    {
        Play.Load();
        ThrowablePotion potion = Play.PickUp<ThrowablePotion>(ThrowablePotion.prefabPath);
        Assert.Same(potion, Play.A.activeItem);
        Play.Point(Play.Find("Ground"), new Vector3(6, 0, 6));
        // Mouse0 on bare ground throws the active potion, which at once leaves QuickSlot0, the
        // active item and the quick slot inventory.
        Play.Key(KeyCode.Mouse0);
        Assert.True(potion.flying);
        Assert.Null(Play.Slot("QuickSlot0").i);
        Assert.Null(Play.A.activeItem);
        Assert.Empty(Play.A.qsInv.allItems);
        // Frames are stepped one at a time, up to 120, until the potion stops flying. It must land
        // within 0.2 of (6,6) in x and z, then play its particles, enable their collider and hide
        // its sprite.
        for (int i = 0; i < 120 && potion.flying; i++) Play.Frames(1);
        Assert.False(potion.flying);
        Vector3 landed = potion.transform.position;
        Assert.True(new Vector3(landed.x - 6, 0, landed.z - 6).magnitude < 0.2f);
        Transform particles = potion.transform.Find("PotionParticles");
        Assert.True(particles.GetComponent<ParticleSystem>().isPlaying);
        Assert.True(particles.GetComponent<BoxCollider>().enabled);
        Assert.False(potion.transform.Find("Sprite").GetComponent<SpriteRenderer>().enabled);
        Play.NoExceptions();
    }

    [Fact]
    public void TrailerPiecesPlayTheirScenes()
    {
        Play.Load();
        GameObject sun = Play.Find("Sun");
        float sunY = sun.transform.position.y;
        // Clicking Card1 twice, 100 frames apart, must leave its fade off.
        Play.Click(Play.Find("Card1"));
        Play.Frames(100);
        Play.Click(Play.Find("Card1"));
        Play.Frames(5);
        Assert.False(Play.Find("Card1").GetComponent<ReverseScript>().fade);
        // Clicking Card2 starts the rest of the trailer. After 300 frames Piq has walked, the
        // empty flask shows, the magic particles play, and the mutated Piq is above 0.9 alpha.
        Play.Click(Play.Find("Card2"));
        Play.Frames(300);
        Piq piq = Play.Find("Piq").GetComponent<Piq>();
        Assert.True(piq.walked);
        Assert.True(Play.Find("EmptyFlask").GetComponent<SpriteRenderer>().enabled);
        Assert.True(piq.transform.Find("MagicParticles").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(piq.transform.Find("PiqAfterMutation").GetComponent<SpriteRenderer>().color.a > 0.9f);

        ReverseScript one = Play.Find("Card1").GetComponent<ReverseScript>(), two = Play.Find("Card2").GetComponent<ReverseScript>();
        // Whether the two cards show the same sprite decides the outcome. A match fades both and
        // disables Card1's collider; a miss turns Card1 back to under 2 degrees on y.
        bool match = one.transform.Find("CartTypeA").GetComponent<SpriteRenderer>().sprite == two.transform.Find("CartTypeA").GetComponent<SpriteRenderer>().sprite;
        Assert.Equal(match, one.fade && two.fade);
        Assert.Equal(match, !one.GetComponent<BoxCollider>().enabled);
        if (!match) Assert.True(one.transform.eulerAngles.y < 2);

        // By now the sun must have risen more than 3 units and the light must be above 1.2. The
        // explosion camera, field of view and twirl and vortex material values must be the fixed
        // ones set by the scenes.
        Assert.True(sun.transform.position.y > sunY + 3);
        Assert.True(Play.Find("Directional").GetComponent<Light>().intensity > 1.2f);
        GameObject explosion = Play.Find("ExplosionCamera");
        Assert.Equal(new Vector3(-0.25f, 0.58f, -19.5f), explosion.transform.position);
        Assert.Equal(93.4f, Play.Find("MainCamera").GetComponent<Camera>().fieldOfView);
        Assert.Equal(50, explosion.GetComponent<Twirl>().material.floats["_Angle"]);
        Assert.Equal(new Vector2(0.4f, 0.4f), explosion.GetComponent<Vortex>().material.vectors["_Radius"]);
        Play.NoExceptions();
    }

    [Fact]
    public void MainLoopHelpersPlaceTheirPrefabs()
    {
        Play.Load();
        MainLoop main = Play.Find("MainLoop").GetComponent<MainLoop>();
        int weeds = Play.All<Snakeweed>().Length;
        // testWorldGeneration must add 120 each of Tesla trees, Snakeweed and Bubblemuffins. Trees
        // and Bubblemuffins are counted by a null linked form, to keep them apart from those the
        // areas cast. generateBatchTestOfObjects must then add 6400 Snakeweed at y −0.09.
        main.testWorldGeneration();
        Assert.Equal(120, Play.All<TeslaTree>().Count(t => t.linkedForm == null));
        Assert.Equal(weeds + 120, Play.All<Snakeweed>().Length);
        Assert.Equal(120, Play.All<Bubblemuffin>().Count(b => b.linkedForm == null));
        main.generateBatchTestOfObjects();
        Assert.Equal(6400, Play.All<Snakeweed>().Count(w => w.transform.position.y == -0.09f));
        Play.Frames(1);
        Play.NoExceptions();
    }
}
