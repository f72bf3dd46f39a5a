/*
 * Wailwood branch resource item with form id wailWoodBranch; castForm instantiates its prefab and
 * links it both ways with the form, and the item stacks up to 10, set after base.Start.
 */
using UnityEngine;

public class WailwoodBranch : Item
{
    public static string prefabPath = "Prefabs/Items/Resources/WailwoodBranch";

    public class WailwoodBranchForm : Form
    {
        public WailwoodBranchForm()
        {
            formId = "wailWoodBranch";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<WailwoodBranch>().linkedForm = this;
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
        linkedForm = new WailwoodBranchForm();
    }
}
