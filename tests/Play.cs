using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the host's scene as a player would: keys, mouse and frames through the engine stand-in.
/// </summary>
public static class Play
{
    /// <summary>
    /// Loads the scene with a fixed random seed and runs its first frames.
    /// </summary>
    public static void Load(int frames = 2)
    {
        Random.InitState(7);
        Scene.Load();
        Engine.Step(frames);
    }

    public static Artificer A { get { return MainLoop.a; } }

    public static void Frames(int n) { Engine.Step(n); }

    public static void Key(KeyCode k, int frames = 1)
    {
        Input.Press(k);
        Engine.Step(frames);
        Input.Release(k);
        Engine.Step();
    }

    public static void Point(GameObject g, Vector3? at = null) { Input.Point(g, at); }

    public static void Click(GameObject g, int button = 0, int frames = 1)
    {
        Input.Point(g);
        Key(KeyCode.Mouse0 + button, frames);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Spawn<T>(string path, float x, float z) where T : Component
    {
        GameObject g = Object.Instantiate(Resources.Load<GameObject>(path));
        g.transform.position = new Vector3(x, 0, z);
        Engine.Step();
        return g.GetComponent<T>();
    }

    public static T[] All<T>() where T : class { return Engine.Objects().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray(); }

    /// <summary>
    /// Places the Artificer, as a teleport would, and lets the map follow.
    /// </summary>
    public static void Place(Vector3 p)
    {
        A.transform.position = p;
        Engine.Step();
    }

    public static ItemSlotUI Slot(string name) { return Find(name).GetComponent<ItemSlotUI>(); }

    public static string Message() { return Find("PrimaryText").GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>
    /// Spawns an item of the given stack beside the Artificer and clicks it, so he picks it up.
    /// </summary>
    public static T PickUp<T>(string path, int stack = 1) where T : Item
    {
        Vector3 p = A.transform.position;
        T item = Spawn<T>(path, p.x + 0.5f, p.z);
        item.stackSize = stack;
        Click(item.gameObject);
        return item;
    }

    public static void NoExceptions() { Assert.Empty(Engine.exceptions); }
}
