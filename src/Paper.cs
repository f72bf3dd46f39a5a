/*
 * Defines the paper resource item: linkForm attaches a PaperForm with id paperitem, whose castForm
 * instantiates the paper prefab and links the form and the new object to each other.
 */
using UnityEngine;

public class Paper : Item {

    static string prefabPath = "Prefabs/Items/Resources/Paper";

    public class PaperForm : Form
    {
        public PaperForm()
        {
            formId = "paperitem";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Paper>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new PaperForm();
    }
}
