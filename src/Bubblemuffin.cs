/*
 * A plant whose form, when cast, instantiates the Bubblemuffin prefab from Resources and links the
 * new object and the form to each other. linkForm gives the plant a fresh form.
 */
using UnityEngine;

public class Bubblemuffin : Plant {

    public static string prefabPath = "Prefabs/Plants/Bubblemuffin";

    public class BubblemuffinForm : Form {
        public BubblemuffinForm() {
            formId = "bubbleMuffin";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(Bubblemuffin.prefabPath));
            linkedObject = go;
            go.GetComponent<Bubblemuffin>().linkedForm = this;
            return go;

        }
    }

    public override void linkForm() {
        linkedForm = new BubblemuffinForm();
    }
}
