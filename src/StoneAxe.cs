/*
 * Stone axe tool: it chops trees through Axe's click handling, and its StoneAxeForm with id
 * stoneaxe instantiates the stone axe prefab and links form and object to each other.
 */
using UnityEngine;

public class StoneAxe : Axe
{
    public static string prefabPath = "Prefabs/Items/Tools/StoneAxe";

    public class StoneAxeForm : Form
    {
        public StoneAxeForm()
        {
            formId = "stoneaxe";

            type = EntityType.Tool;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<StoneAxe>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new StoneAxeForm();
    }

}
