/*
 * Wailwood wood resource item with form id wailWoodWood; castForm instantiates its prefab and
 * links it both ways with the form, and the item stacks up to 10, set after base.Start.
 */
using UnityEngine;

public class WailwoodWood : Item
{
    public static string prefabPath = "Prefabs/Items/Resources/WailwoodWood";

    public class WailwoodWoodForm : Form
    {
        public WailwoodWoodForm()
        {
            formId = "wailWoodWood";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<WailwoodWood>().linkedForm = this;
            return go;
        }
    }

    public override void Start()
    {
        base.Start();
        stackable = true;
        maxStackSize = 10;
    }

    public override void linkForm()
    {
        linkedForm = new WailwoodWoodForm();
    }
}
