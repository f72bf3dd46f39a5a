/*
 * A placeable cauldron that opens the alchemy panel and shows the Artificer's backpack when
 * left-clicked with nothing being dragged. Its nested form spawns it from a prefab. Start must run
 * before any click, because it looks up the panel and backpack that the click uses.
 */
using UnityEngine;

public class AlchemyCauldron : Entity
{
    public static string prefabPath = "Prefabs/Devices/AlchemyCauldron";
    private AlchemyUI aUI;
    private ArtificerInventory ai;

    public override void linkForm()
    {
        this.linkedForm = new AlchemyCauldronForm();
    }

    public override void OnMouseDown()
    {
        base.OnMouseDown();

        if(Input.GetMouseButtonDown(0))
        {
            // An item dragged onto the cauldron is only logged, and the panel stays closed.
            if(MainLoop.a.draggedItem == null)
            {
                aUI.enableUI();
                // Passing true always shows the backpack instead of toggling it.
                ai.DisplayInventory(true);
            }
            else
            {
                Debug.Log("Item dropped");
            }
        }
    }

    public override void Start()
    {
        base.Start();
        // The UI is found by name and must exist in the scene at start; the backpack is the
        // Artificer's.
        aUI = GameObject.Find("AlchemyUI").GetComponent<AlchemyUI>();
        ai = MainLoop.a.getInventory();
    }

    public class AlchemyCauldronForm : Form
    {
        public AlchemyCauldronForm()
        {
            this.formId = "alchemyCauldron";
            this.type = EntityType.Device;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath));
            this.linkedObject = o;
            // The spawned component gets this same form, so the form and the object point at each
            // other.
            o.GetComponent<AlchemyCauldron>().linkedForm = this;
            return o;
        }
    }
}
