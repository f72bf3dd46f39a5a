/*
 * Exercises game rules through the host scene using the Play helpers, which load it with a fixed
 * seed and step frames in place of real time. Most tests call Play.Load first, act with clicks,
 * keys and spawns, then assert on game state and the message bar. They end with Play.NoExceptions,
 * so an exception the engine logged during any frame fails the test even when every other
 * assertion passes. openShuttle and dmg are the shared setup helpers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on: coordinates, damage, factions, stacks, recipes, messages, quick
/// slots and biomes, and the harmless mistakes a player can make, through the host's scene.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Places the Artificer within reach of the crashed shuttle and left-clicks it.
    /// </summary>
    static Shuttle openShuttle()
    {
        // Place steps one frame before the click, so the new position is in effect when the click
        // is handled.
        Shuttle s = Play.Find("CrashedShuttle(Clone)").GetComponent<Shuttle>();
        Play.Place(s.transform.position + new Vector3(1.6f, 0, 0));
        Play.Click(s.gameObject);
        return s;
    }

    [Fact]
    public void MapCoordKeysNeighborhoodDistanceAndEquality()
    {
        // World x gives the map x and world z gives the map y; the height of 70 plays no part.
        MapCoord c = new MapCoord(new Vector3(149, 70, -51));
        Assert.Equal(1, c.x);
        Assert.Equal(-1, c.y);
        // Swapping the two coordinates must give a different key.
        Assert.NotEqual(new MapCoord(1, 11).generateKey(), new MapCoord(11, 1).generateKey());

        // Radius 1 around (2, -3) must give the 3×3 block: nine distinct cells, each at most one
        // away on both axes. The term m.y + 3 is the distance from y = -3.
        var around = MapCoord.generateNeighborhood(new MapCoord(2, -3), 1).Select(m => (m.x, m.y)).ToList();
        Assert.Equal(9, around.Distinct().Count());
        Assert.All(around, m => Assert.True(Mathf.Abs(m.x - 2) <= 1 && Mathf.Abs(m.y + 3) <= 1));

        // This is straight-line distance, the 3-4-5 triangle, checked to four decimal places.
        Assert.Equal(5f, MapCoord.distance(new MapCoord(0, 0), new MapCoord(3, -4)), 4);
        Assert.True(new MapCoord(1, 2) == new MapCoord(1, 2));
        Assert.False(new MapCoord(1, 2) == new MapCoord(2, 1));
        Assert.True(new MapCoord(1, 2) != new MapCoord(1, 3));
        Assert.False(new MapCoord(1, 2) != new MapCoord(1, 2));
    }

    [Fact]
    public void ResistancesClampPerTypeAndOnlyRemainingDamageHurts()
    {
        Play.Load();
        SkullMonkey m = Play.Spawn<SkullMonkey>(SkullMonkey.prefabPath, 40, 40);
        Play.Frames(1);
        // Slash resistance 1 and Pierce 2 against dmg(3, 1, 0.5): Slash gives 3 - 1 = 2, Pierce
        // gives 1 - 2, which clamps to 0 rather than going negative, and Fire 0.5 has no
        // resistance, so it passes whole.
        m.DamageResistances[(int) Damage.DamageType.Slash] = 1;
        m.DamageResistances[(int) Damage.DamageType.Pierce] = 2;
        float[] r = m.reduceDamageByResistances(dmg(3, 1, 0.5f));
        Assert.Equal(new float[] { 2, 0, 0, 0.5f, 0, 0, 0, 0, 0 }, r);

        // Slash 1 - 1 and Pierce 2 - 2 both leave 0, so this is no hit. Pierce 2.5 - 2 leaves 0.5,
        // which is a hit, yet the test call must change neither the passed array nor hp.
        Assert.False(m.damageMobOnlyTest(dmg(1, 2)));
        float[] tested = dmg(0, 2.5f);
        Assert.True(m.damageMobOnlyTest(tested));
        Assert.Equal(2.5f, tested[(int) Damage.DamageType.Pierce]);
        Assert.Equal(10f, m.hp);

        // Everything here is absorbed, so it returns false and hp stays 10. The next hit leaves
        // Pierce 3 - 2 = 1 plus Fire 2, and hp goes from 10 to 7.
        Assert.False(m.damageMob(dmg(0.5f, 1)));
        Assert.Equal(10f, m.hp);
        Assert.True(m.damageMob(dmg(0, 3, 2)));
        Assert.Equal(7f, m.hp, 4);
        Play.NoExceptions();
    }

    /// <summary>
    /// Slash, Pierce and Fire; every other type 0.
    /// </summary>
    static float[] dmg(float slash, float pierce, float fire = 0)
    {
        float[] d = Damage.initDamageArray();
        d[(int) Damage.DamageType.Slash] = slash;
        d[(int) Damage.DamageType.Pierce] = pierce;
        d[(int) Damage.DamageType.Fire] = fire;
        return d;
    }

    [Fact]
    public void FactionHostilityHoldsBothWaysAndNotSetIsNeutral()
    {
        Play.Load();
        Artificer a = Play.A;
        SkullMonkey monkey = Play.Spawn<SkullMonkey>(SkullMonkey.prefabPath, 5, 0);
        Warniak warniak = Play.Spawn<Warniak>(Warniak.prefabPath, -5, 0);
        Play.Frames(2);
        // After two frames both mobs have picked the Artificer as aggro. Hostility is checked in
        // both argument orders, and the two mobs are not hostile to each other.
        FactionMatrix fm = MainLoop.fm;
        Assert.True(fm.isHostile(a, monkey));
        Assert.True(fm.isHostile(monkey, a));
        Assert.Same(a.gameObject, monkey.aggro);

        Assert.True(fm.isHostile(a, warniak));
        Assert.True(fm.isHostile(warniak, a));
        Assert.Same(a.gameObject, warniak.aggro);
        Assert.False(fm.isHostile(monkey, warniak));
        Assert.False(fm.isHostile(warniak, monkey));

        // Affiliation NotSet must make the pair neutral in both orders.
        warniak.af = Mob.Affiliation.NotSet;
        Assert.False(fm.isHostile(a, warniak));
        Assert.False(fm.isHostile(warniak, a));
        Play.NoExceptions();
    }

    [Fact]
    public void StonesStackToTenPreferPartialStacksAndRightClickSplits()
    {
        Play.Load();
        // Ten single stones fill QuickSlot0 to its cap of 10, so the next stone is routed to
        // QuickSlot1.
        for (int i = 0; i < 10; i++) Play.PickUp<Stone>(Stone.prefabPath);
        Assert.Equal(10, Play.Slot("QuickSlot0").i.stackSize);
        Assert.Same(Play.Slot("QuickSlot1"), Play.A.qsInv.firstEmptyOrStackSlot(Play.Slot("QuickSlot0").i));
        Play.PickUp<Stone>(Stone.prefabPath);
        Assert.Equal(10, Play.Slot("QuickSlot0").i.stackSize);
        Assert.Equal(1, Play.Slot("QuickSlot1").i.stackSize);

        // A left click lifts the single stone, and a second click drops it in QuickSlot5. After
        // that, a partial stack in slot 5 wins over the earlier empty slot 1, so six more stones
        // make 7 there.
        Play.Click(Play.Find("QuickSlot1"));
        Play.Click(Play.Find("QuickSlot5"));
        Assert.Null(Play.Slot("QuickSlot1").i);
        Assert.Same(Play.Slot("QuickSlot5"), Play.A.qsInv.firstEmptyOrStackSlot(Play.Slot("QuickSlot0").i));
        Play.PickUp<Stone>(Stone.prefabPath, 6);
        Assert.Null(Play.Slot("QuickSlot1").i);
        Assert.Equal(7, Play.Slot("QuickSlot5").i.stackSize);

        // A right click splits 7 into 3 dragged and 4 left in the slot. The dragged half is a new
        // object, and once dropped into QuickSlot6 it is registered in allItems and parented under
        // the inventory.
        Play.Click(Play.Find("QuickSlot5"), 1);
        Assert.Equal(3, Play.A.draggedItem.stackSize);
        Assert.Equal(4, Play.Slot("QuickSlot5").i.stackSize);
        Assert.NotSame(Play.Slot("QuickSlot5").i, Play.A.draggedItem);
        Play.Click(Play.Find("QuickSlot6"));
        Item half = Play.Slot("QuickSlot6").i;
        Assert.Contains(half, Play.A.qsInv.allItems);
        Assert.Same(Play.A.qsInv.transform, half.transform.parent);
        // The next split drags 2 of the 4 and puts them down on the Ground, leaving 2. The 3 in
        // slot 6 are then lifted, and each right click adds one of them to slot 5: 2 + 3 = 5. The
        // emptied half ends up neither dragged nor held in allItems.
        Play.Click(Play.Find("QuickSlot5"), 1);
        Play.Click(Play.Find("Ground"));
        Assert.Equal(2, Play.Slot("QuickSlot5").i.stackSize);
        Play.Click(Play.Find("QuickSlot6"));
        for (int i = 0; i < 3; i++) Play.Click(Play.Find("QuickSlot5"), 1);
        Assert.Equal(5, Play.Slot("QuickSlot5").i.stackSize);
        Assert.Null(Play.A.draggedItem);
        Assert.DoesNotContain(half, Play.A.qsInv.allItems);
        Play.NoExceptions();
    }

    [Fact]
    public void RecipesCountStacksBySizeAndOtherItemsAsOne()
    {
        Play.Load();
        Shuttle s = Play.Find("CrashedShuttle(Clone)").GetComponent<Shuttle>();
        // recipes[0] is the axe and recipes[1] is the pick.
        Recipe axe = s.recipes[0], pick = s.recipes[1];
        Play.PickUp<Stone>(Stone.prefabPath, 5);
        Play.PickUp<WailwoodBranch>(WailwoodBranch.prefabPath, 2);
        // A stackable item counts by its stackSize, so this gives 5 stones and 2 branches.
        Assert.Equal(5, pick.getAvailableIngredients()["basicStone"]);
        Assert.Equal(2, pick.getAvailableIngredients()["wailWoodBranch"]);
        Assert.True(axe.checkIfEnoughIngredients());
        Assert.False(pick.checkIfEnoughIngredients());

        Vector3 p = Play.A.transform.position;
        WailwoodBranch single = Play.Spawn<WailwoodBranch>(WailwoodBranch.prefabPath, p.x + 0.5f, p.z);
        // A branch that is not stackable counts as one whatever its stackSize, here 2 + 1 = 3, not
        // 2 + 4. Three branches with five stones are enough for the pick, where two were not.
        single.stackable = false;
        single.stackSize = 4;
        Play.Click(single.gameObject);
        Assert.Equal(3, pick.getAvailableIngredients()["wailWoodBranch"]);
        Assert.True(pick.checkIfEnoughIngredients());
        Play.NoExceptions();
    }

    [Fact]
    public void RecipeArrowsWrapAtBothEnds()
    {
        Play.Load();
        Shuttle s = openShuttle();
        Text title = Play.Find("CraftingTitle").GetComponent<Text>();
        // The axe is active first. Left from it wraps to the pick, and right from the pick wraps
        // back to the axe. The title text follows the active recipe.
        Assert.Equal("Improvised Axe", s.activeRecipe.recipeName);
        Play.Click(Play.Find("ArrowLeft"));
        Assert.Equal("Improvised Pick", s.activeRecipe.recipeName);
        Assert.StartsWith("Improvised Pick", title.text);
        Play.Click(Play.Find("ArrowRight"));
        Assert.Equal("Improvised Axe", s.activeRecipe.recipeName);
        Assert.StartsWith("Improvised Axe", title.text);
        Play.NoExceptions();
    }

    [Fact]
    public void MessageBarKeepsAboutTheLastThreeLines()
    {
        Play.Load();
        // After m0 to m5, the bar must end with the last three lines joined by newlines, and m1
        // must be gone.
        for (int i = 0; i < 6; i++) MainLoop.showMessage("m" + i);
        Assert.EndsWith("m3\nm4\nm5", Play.Message());
        Assert.DoesNotContain("m1", Play.Message());
        Play.NoExceptions();
    }

    [Fact]
    public void NumberKeysAndWheelSelectQuickSlots()
    {
        Play.Load();
        // Alpha0 maps to the tenth slot, QuickSlot9, and Alpha1 to QuickSlot0. Scrolling down from
        // slot 0 wraps to 9, and scrolling up from 9 wraps to 0. Each scroll is read during the
        // frame stepped after it.
        Play.Key(KeyCode.Alpha0);
        Assert.Equal("QuickSlot9", QuickSlots.activeSlot.name);
        Play.Key(KeyCode.Alpha1);
        Assert.Equal("QuickSlot0", QuickSlots.activeSlot.name);
        Input.Scroll(-1);
        Play.Frames(1);
        Assert.Equal("QuickSlot9", QuickSlots.activeSlot.name);
        Input.Scroll(1);
        Play.Frames(1);
        Assert.Equal("QuickSlot0", QuickSlots.activeSlot.name);
        Play.NoExceptions();
    }

    [Fact]
    public void BiomeChoiceIsTheSameForTheSameCoordinateAndNumber()
    {
        Play.Load();
        // Asking twice must give the same Biome instance, and a new library must pick a biome with
        // the same name. So the choice depends only on the coordinate and the number, not on
        // library state or call order.
        BiomeLibrary bl = MainLoop.m.bl, other = new BiomeLibrary();
        foreach (float n in new[] { 0f, 0.37f, 0.99f })
        {
            for (int x = -3; x <= 3; x++)
            {
                for (int y = -3; y <= 3; y++)
                {
                    Biome b = bl.selectBiomeAtRandom(new MapCoord(x, y), n);
                    Assert.Same(b, bl.selectBiomeAtRandom(new MapCoord(x, y), n));
                    Assert.Equal(b.biomeName, other.selectBiomeAtRandom(new MapCoord(x, y), n).biomeName);
                }
            }
        }
    }

    [Fact]
    public void CraftingWithoutIngredientsSaysNotEnoughResources()
    {
        Play.Load();
        openShuttle();
        // With an empty inventory, crafting posts the message, leaves the result slot empty and
        // creates no StoneAxe anywhere.
        Play.Click(Play.Find("CraftButton"));
        Assert.EndsWith("Not enough resources!", Play.Message());
        Assert.Null(Play.Slot("ResultSlot").i);
        Assert.Empty(Play.All<StoneAxe>());
        Play.NoExceptions();
    }

    [Fact]
    public void PuttingIntoTheResultSlotSaysOnlyTake()
    {
        Play.Load();
        openShuttle();
        Stone stone = Play.PickUp<Stone>(Stone.prefabPath);
        // A left click on the slot lifts the stone into draggedItem. The result slot then refuses
        // it and leaves it dragged.
        Play.Click(Play.Find("QuickSlot0"));
        Assert.Same(stone, Play.A.draggedItem);
        Play.Click(Play.Find("ResultSlot"));
        Assert.EndsWith("You can only take from this slot!", Play.Message());
        Assert.Null(Play.Slot("ResultSlot").i);
        Assert.Same(stone, Play.A.draggedItem);
        Play.NoExceptions();
    }

    [Fact]
    public void ResearchOutOfReachResearchesNothing()
    {
        Play.Load();
        // The weed is spawned at reachRange + 2 on x. The frame counts treat researchTime as
        // seconds at 60 frames each; with researchTime 2 this holds the button for 360 frames here
        // and 125 once in reach.
        Snakeweed weed = Play.Spawn<Snakeweed>(Snakeweed.prefabPath, Play.A.reachRange + 2, 0);
        Play.Point(weed.gameObject);
        Input.Press(KeyCode.Mouse1);
        Play.Frames((int) (weed.researchTime * 60) * 3);
        Assert.DoesNotContain("snakeweed", Play.A.researchedItems);
        Assert.Equal(0f, weed.researchCounter);

        // The button stays held across the move, and research runs once the weed is within reach.
        Play.Place(weed.transform.position - new Vector3(2, 0, 0));
        Play.Frames((int) (weed.researchTime * 60) + 5);
        Input.Release(KeyCode.Mouse1);
        Play.Frames(1);
        Assert.Contains("snakeweed", Play.A.researchedItems);
        Play.NoExceptions();
    }

    [Fact]
    public void ADropOffTheGroundKeepsTheItemDragged()
    {
        Play.Load();
        Stone stone = Play.PickUp<Stone>(Stone.prefabPath);
        Play.Click(Play.Find("QuickSlot0"));
        // Clicking the shuttle while dragging does not drop the stone, and it stays assigned to
        // qsInv. Only a click on Ground clears both the drag and the inventory link.
        Play.Click(Play.Find("CrashedShuttle(Clone)"));
        Assert.Same(stone, Play.A.draggedItem);
        Assert.Same(Play.A.qsInv, stone.insideInventory);

        Play.Click(Play.Find("Ground"));
        Assert.Null(Play.A.draggedItem);
        Assert.Null(stone.insideInventory);
        Play.NoExceptions();
    }
}
