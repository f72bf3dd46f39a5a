/*
 * Defines the brick resource item: linkForm attaches a BrickForm with id brickitem, whose castForm
 * instantiates the brick prefab and links the form and the new object to each other.
 */
using UnityEngine;

public class Brick : Item
{
    static string prefabPath = "Prefabs/Items/Resources/Brick";

    public class BrickForm : Form
    {
        public BrickForm()
        {
            formId = "brickitem";

            type = EntityType.Resource;
        }

        public override GameObject castForm()
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<Brick>().linkedForm = this;
            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new BrickForm();
    }
}
