using UnityEngine;

/// <summary>
/// Crystal item; only its prefab path is set here.
/// </summary>
public class Crystal : Item
{
    public static string prefabPath = "Prefabs/Items/Resources/Crystal";
}
