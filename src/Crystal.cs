/*
 * linkForm attaches a CrystalForm with id crystal and resource type; its castForm instantiates the
 * prefab, keeps it as linkedObject and points the object's Crystal component back at the form.
 */
using UnityEngine;

/// <summary>
/// Crystal item created from its prefab through CrystalForm.
/// </summary>
public class Crystal : Item
{
    public static string prefabPath = "Prefabs/Items/Resources/Crystal";

    public class CrystalForm : Form
    {
        public CrystalForm()
        {
            formId = "crystal";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Crystal>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new CrystalForm();
    }
}
