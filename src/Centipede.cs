/*
 * A monster that faces where it moves, keeping only its yaw. On every physics step it heads for
 * MainLoop.a's box-collider center. Its form instantiates the Centipede prefab and cross-links the
 * object and the form.
 */
using UnityEngine;

public class Centipede : Monster {

    static string prefabPath = "Prefabs/Monsters/Centipede";

    public class CentipedeForm : Form {
        public CentipedeForm() {
            formId = "wailwoodCentipede";
            type = EntityType.Mob;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(Centipede.prefabPath));
            linkedObject = go;
            go.GetComponent<Centipede>().linkedForm = this;
            return go;

        }
    }

    public override void linkForm() {
        linkedForm = new CentipedeForm();
    }

    public override bool MoveTo (Vector3 destination) {
        transform.LookAt(destination);
        // Zeroing the x and z tilt keeps the body upright when the target is higher or lower.
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        return base.MoveTo(destination);
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        // Runs after base.FixedUpdate, which steps an AI only if one has been set.
        MoveTo(MainLoop.a.transform.position + MainLoop.a.GetComponent<BoxCollider>().center);
    }
}
