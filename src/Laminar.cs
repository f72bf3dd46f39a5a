using UnityEngine;

/// <summary>
/// Plant whose form spawns the Laminar prefab.
/// </summary>
public class Laminar : Plant {

    public static string prefabPath = "Prefabs/Plants/Laminar";

    public class LaminarForm : Form {
        public LaminarForm() {
            formId = "laminar";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject form = Instantiate(Resources.Load<GameObject>(Laminar.prefabPath));
            linkedObject = form;
            form.GetComponent<Laminar>().linkedForm = this;
            return form;

        }
    }

    public override void linkForm() {
        linkedForm = new LaminarForm();
    }
}
