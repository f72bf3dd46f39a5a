/*
 * Start gives it the Warniaks faction, a BasicMonsterAI and the Warniak corpse prefab, so it
 * chases and attacks hostile mobs it senses. Its form instantiates the Warniak prefab and
 * cross-links the object and the form.
 */
using UnityEngine;

/// <summary>
/// Warniak monster; its faction is hostile to Humans.
/// </summary>
public class Warniak : Monster {

    private Animator a;
    public Vector3 r;
    public float dir = 1;

    public static string prefabPath = "Prefabs/Monsters/Warniak";

    public class WarniakForm : Form {
        public WarniakForm() {
            formId = "bigWarniak";
            type = EntityType.Mob;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(Warniak.prefabPath));
            linkedObject = go;
            go.GetComponent<Warniak>().linkedForm = this;
            return go;

        }
    }

    public override void Start() {
        base.Start();
        a = transform.Find("Sprite").GetComponent<Animator>();
        af = Affiliation.Warniaks;
        // The AI is set only in Start, so Monster's Update and FixedUpdate drive nothing before
        // Start has run.
        setAI(new BasicMonsterAI());
        corpsePrefabPath = "Prefabs/Monsters/Corpses/WarniakCorpse";
    }

    public override void linkForm() {
        linkedForm = new WarniakForm();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
    }
}
