/*
 * Defines the cane resource item: linkForm attaches a CaneForm with id caneitem, whose castForm
 * instantiates the cane prefab and links the form and the new object to each other.
 */
using UnityEngine;

public class Cane : Item {

    static string prefabPath = "Prefabs/Items/Resources/CaneItem";

    public class CaneForm : Form
    {
        public CaneForm()
        {
            formId = "caneitem";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Cane>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new CaneForm();
    }
}
