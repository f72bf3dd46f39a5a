/*
 * Stone pickaxe tool: its form with id stonepickaxe builds the prefab, and a left click on a
 * HarvastableRock within activationRange of the protagonist chips it by one.
 */
using UnityEngine;

public class StonePickaxe : Pickaxe
{
    public static string prefabPath = "Prefabs/Items/Tools/StonePickaxe";

    public class StonePickaxeForm : Form
    {
        public StonePickaxeForm()
        {
            formId = "stonepickaxe";

            type = EntityType.Tool;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<StonePickaxe>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new StonePickaxeForm();
    }

    public override void leftClickOnObject(GameObject g)
    {
        // The swing animation starts before the range test, so it plays even when the target is
        // out of reach.
        base.leftClickOnObject(g);

        if ((g.transform.position - MainLoop.a.transform.position).magnitude > activationRange)
        {
            return;
        }

        if (g.GetComponent<HarvastableRock>() != null)
        {
            HarvastableRock h = g.GetComponent<HarvastableRock>();
            h.Chip(1);
        }
    }
}
