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
    static ItemSlotUI slot(string name) { return Play.Find(name).GetComponent<ItemSlotUI>(); }

    static string message() { return Play.Find("PrimaryText").GetComponent<Text>().text; }

    /// <summary>
    /// Spawns an item beside the Artificer and clicks it, so that he picks it up.
    /// </summary>
    static T pickUp<T>(string path) where T : Item
    {
        Vector3 p = Play.A.transform.position;
        T item = Play.Spawn<T>(path, p.x + 0.5f, p.z);
        Play.Click(item.gameObject);
        return item;
    }

    [Fact]
    public void NewGameSetsGlobalsSpawnsTheArtificerAndCastsTheAreasAroundHim()
    {
        Play.Load();
        Assert.Equal("Artificer", Play.A.name);
        Assert.NotNull(MainLoop.fm);
        Assert.NotNull(MainLoop.msg);
        Assert.Equal(9, MainLoop.m.areas.Count);
        Assert.All(MainLoop.m.areas.Values, a => Assert.True(a.active));
        Area start = MainLoop.m.areas[new MapCoord(Play.A.transform.position).generateKey()];
        Form shuttle = start.allForms.Single(f => f is Shuttle.ShuttleForm);
        Assert.InRange((shuttle.linkedObject.transform.position - Play.A.transform.position).magnitude, 1f, 6f);
        Form[] cast = MainLoop.m.areas.Values.SelectMany(a => a.allForms).ToArray();
        Assert.True(cast.Length > 20);
        Assert.All(cast, f => Assert.True(f.linkedObject != null));
        Play.NoExceptions();
    }

    [Fact]
    public void CrossingIntoAnotherAreaLoadsTheNewRingAndUnloadsTheFarOnes()
    {
        Play.Load();
        Area west = MainLoop.m.areas["-1,0"];
        Form far = west.allForms[0];
        Vector3 kept = new Vector3(far.x, far.y, far.z);
        Item stone = Play.Spawn<Item>(Stone.prefabPath, 45, 0);
        stone.transform.position = new Vector3(55, 0, 0);
        Play.Frames(2);
        Assert.Contains(stone.linkedForm, MainLoop.m.areas["1,0"].allForms);

        Play.A.transform.position = new Vector3(48, 0, 0);
        Play.Key(KeyCode.D, 30);
        Assert.Equal(12, MainLoop.m.areas.Count);
        Assert.True(MainLoop.m.areas["2,0"].active);
        Assert.False(west.active);
        Assert.True(far.linkedObject == null);
        Assert.True((kept - new Vector3(far.x, far.y, far.z)).magnitude < 0.01f);
        Assert.Null(Play.Find("Area-10"));
        Play.NoExceptions();
    }

    [Fact]
    public void AxesWalkAndFlipTheArtificerAndKeysMoveTheCameraAndAttack()
    {
        Play.Load();
        Transform sprite = Play.A.transform.Find("Sprite");
        Transform effect = Play.A.transform.Find("Attack").Find("AttackEffect");
        Play.Key(KeyCode.A, 10);
        Assert.Equal(-10 * 0.1f * Mathf.Sqrt(2), Play.A.transform.position.x, 3);
        Assert.Equal(-1, sprite.localScale.x);
        Assert.True(effect.localPosition.x < 0);
        Play.Key(KeyCode.W, 10);
        Assert.True(Play.A.transform.position.z > 1.3f);
        Play.Key(KeyCode.D);
        Assert.Equal(1, sprite.localScale.x);
        Assert.True(effect.localPosition.x > 0);

        float y = Play.Find("MainCamera").transform.position.y;
        Play.Key(KeyCode.X, 5);
        Assert.Equal(y + 0.5f, Play.Find("MainCamera").transform.position.y, 3);
        Play.Key(KeyCode.C, 5);
        Assert.Equal(y, Play.Find("MainCamera").transform.position.y, 3);
        Play.Key(KeyCode.Z);
        Assert.Contains("Attack", sprite.GetComponent<Animator>().triggers);
        Play.NoExceptions();
    }

    [Fact]
    public void ClickedItemsGoToTheQuickSlotsThenTheBackpackAndStack()
    {
        Play.Load();
        pickUp<Item>(Stone.prefabPath);
        pickUp<Item>(Stone.prefabPath);
        Assert.Equal(2, slot("QuickSlot0").i.stackSize);
        Assert.Single(Play.A.qsInv.allItems);

        for (int i = 0; i < 10; i++) pickUp<Item>(StoneAxe.prefabPath);
        Assert.Equal("stoneaxe", slot("QuickSlot9").i.itemType);
        Item last = Play.A.bpInv.slotList[0].i;
        Assert.Equal("stoneaxe", last.itemType);
        Assert.Contains(last, Play.A.bpInv.allItems);

        Item far = Play.Spawn<Item>("Prefabs/Items/Resources/Paper", 6, 0);
        Play.Click(far.gameObject);
        Play.Frames(40);
        Assert.Same(far, Play.A.bpInv.slotList[1].i);

        Item away = Play.Spawn<Item>("Prefabs/Items/Resources/Brick", -8, 0);
        Play.Click(away.gameObject);
        Play.Frames(5);
        Play.Key(KeyCode.S);
        Play.Frames(60);
        Assert.Null(away.insideInventory);
        Play.NoExceptions();
    }
}
