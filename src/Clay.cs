/*
 * Defines the clay resource item: linkForm attaches a ClayForm with id clay, and that form's
 * castForm instantiates the clay prefab, records it as the form's linkedObject and returns it.
 */
using UnityEngine;

public class Clay : Item {

    public static string prefabPath = "Prefabs/Items/Resources/Clay";

    public class ClayForm : Form
    {
        public ClayForm()
        {
            formId = "clay";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            // The form is set on the prefab's Clay component.
            go.GetComponent<Clay>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new ClayForm();
    }
}
