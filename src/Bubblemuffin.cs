using UnityEngine;

/// <summary>
/// Plant whose form spawns the Bubblemuffin prefab.
/// </summary>
public class Bubblemuffin : Plant {

    public static string prefabPath = "Prefabs/Plants/Bubblemuffin";

    public class BubblemuffinForm : Form {
        public BubblemuffinForm() {
            formId = "bubbleMuffin";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject form = Instantiate(Resources.Load<GameObject>(Bubblemuffin.prefabPath));
            linkedObject = form;
            form.GetComponent<Bubblemuffin>().linkedForm = this;
            return form;

        }
    }

    public override void linkForm() {
        linkedForm = new BubblemuffinForm();
    }
}
