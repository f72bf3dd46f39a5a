/*
 * A plant whose form, when cast, instantiates the DottedAlgae prefab from Resources and links the
 * new object and the form to each other. linkForm gives the plant a fresh form.
 */
using UnityEngine;

public class DottedAlgae : Plant {

    public static string prefabPath = "Prefabs/Plants/DottedAlgae";

    public class DottedAlgaeForm : Form {
        public DottedAlgaeForm() {
            formId = "dottedAlgae";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(DottedAlgae.prefabPath));
            linkedObject = go;
            go.GetComponent<DottedAlgae>().linkedForm = this;
            return go;

        }
    }

    public override void linkForm() {
        linkedForm = new DottedAlgaeForm();
    }
}
