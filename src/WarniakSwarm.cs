/*
 * A monster that heads for MainLoop.a's box-collider center on every physics step, shifted by an
 * offset r fixed at Start. The offset is -2 to 2 on x and -5 to 5 on z, so swarm members spread
 * around the target. Its form instantiates the WarniakSwarm prefab and cross-links the object and
 * the form.
 */
using UnityEngine;

public class WarniakSwarm : Monster {

    private Animator a;
    public Vector3 r;
    public float dir = 1;

    private static string prefabPath = "Prefabs/Monsters/WarniakSwarm";

    public class WarniakSwarmForm : Form {
        public WarniakSwarmForm() {
            formId = "warniakSwarm";
            type = EntityType.Mob;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(WarniakSwarm.prefabPath));
            linkedObject = go;
            go.GetComponent<WarniakSwarm>().linkedForm = this;
            return go;

        }
    }

    public override void Start() {
        base.Start();
        r = new Vector3(Random.Range(-2f, 2f), 0f, Random.Range(-5f, 5f));
    }

    public override void linkForm() {
        linkedForm = new WarniakSwarmForm();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
        // Runs after base.FixedUpdate, which steps an AI only if one has been set.
        MoveTo(MainLoop.a.transform.position + MainLoop.a.GetComponent<BoxCollider>().center + r);
    }
}
