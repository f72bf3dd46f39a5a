/*
 * A crashed-shuttle crafting station that offers the axe and pick recipes. Start finds its child
 * inventory and the crafting panel, then adds the recipes before base Start so the first one can
 * become active. A left click toggles the panel. Producing spawns the recipe's result into the
 * panel's result slot and disables it as a world object.
 */
using UnityEngine;

public class Shuttle : CraftingStation
{
    private ShuttleCraftingUI shui;
    private static string prefabPath = "Prefabs/Devices/CrashedShuttle";
    private ShuttleInventory si;

    public override void Start()
    {
        // Needs a child object named exactly ShuttleInventory.
        si = transform.Find("ShuttleInventory").GetComponent<ShuttleInventory>();
        shui = GameObject.Find("ShuttleCraftingUI").GetComponent<ShuttleCraftingUI>();
        recipes.Add(new WoodenAxeRecipe());
        recipes.Add(new WoodenPickRecipe());
        base.Start();
    }
    public override void displayCraftingUI()
    {
        // A closed panel is opened and filled; an open one is torn down and unlinked.
        if (!shui.activated)
        {
            shui.shuttle = this;
            shui.activateUI(this);
            shui.generateInventory(si);
        }
        else
        {
            shui.deactivateUI(this);
            shui.clearInventory();
            shui.shuttle = null;
        }
    }

    public override void produceTheItem()
    {
        GameObject o = activeRecipe.getResultObject();
        shui.resultSlot.putItem(o.GetComponent<Item>());
        o.GetComponent<Item>().disableItem();
    }

    public override void linkForm()
    {
        this.linkedForm = new ShuttleForm();
    }

    public class ShuttleForm : Form
    {
        public ShuttleForm()
        {
            this.formId = "crashedShuttle";
            this.type = EntityType.Device;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath));
            this.linkedObject = o;
            // Links back, so the spawned shuttle knows its form.
            o.GetComponent<Shuttle>().linkedForm = this;
            return o;
        }
    }
}
