/*
 * A plant whose form, when cast, instantiates the Laminar prefab from Resources and links the
 * object and the form both ways. linkForm gives the plant a fresh form.
 */
using UnityEngine;

public class Laminar : Plant {

    public static string prefabPath = "Prefabs/Plants/Laminar";

    public class LaminarForm : Form {
        public LaminarForm() {
            formId = "laminar";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(Laminar.prefabPath));
            linkedObject = go;
            go.GetComponent<Laminar>().linkedForm = this;
            return go;

        }
    }

    public override void linkForm() {
        linkedForm = new LaminarForm();
    }
}
