/*
 * Stone resource item with form id basicStone: castForm builds it from the stone prefab, sets it
 * as the form's linkedObject and points its Stone component back at the form.
 */
using UnityEngine;

public class Stone : Item
{
    public static string prefabPath = "Prefabs/Items/Resources/Stone";

    public class StoneForm : Form
    {  
        public StoneForm()
        {
            formId = "basicStone";

            type = EntityType.Resource;
       }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Stone>().linkedForm = this;
            return go;
        }
    }

    public override void Start()
    {
        base.Start();
        // Stones stack up to 10, with both values set after base.Start runs.
        stackable = true;
        maxStackSize = 10;
    }

    public override void linkForm()
    {
        linkedForm = new StoneForm();
    }
}
