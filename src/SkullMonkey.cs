/*
 * An Ossimian monster. Start sets its faction, its corpse prefab and a BasicMonsterAI, gives its
 * animator a random Offset from 0 to 2, and picks a random offset r. Its attacks roll slash 1 to
 * 3, blunt 0 to 1 and pierce 1 to 2. Its form, with id Ossimian, instantiates the SkullMonkey
 * prefab.
 */
using UnityEngine;

public class SkullMonkey : Monster {
    private Animator a;
    public Vector3 r;
    public float dir = 1;

    public static string prefabPath = "Prefabs/Monsters/SkullMonkey";

    public class SkullMonkeyForm : Form {
        public SkullMonkeyForm() {
            formId = "Ossimian";
            type = EntityType.Mob;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(SkullMonkey.prefabPath));
            linkedObject = go;
            go.GetComponent<SkullMonkey>().linkedForm = this;
            return go;

        }
    }

    public override void Start() {
        base.Start();
        r = new Vector3(Random.Range(-2f, 2f), 0f, Random.Range(-5f, 5f));
        a = transform.Find("Sprite").GetComponent<Animator>();
        a.SetFloat("Offset", Random.value * 2f);
        af = Affiliation.Ossimians;        
        corpsePrefabPath = "Prefabs/Monsters/Corpses/OssimianCorpse";
        setAI(new BasicMonsterAI());

    }

    public override float[] rollForDamage() {
        // Uses initDamageArray, so its length matches Mob's resistances, which are sized from the
        // same enum.
        float[] dmg = Damage.initDamageArray();
        dmg[(int) Damage.DamageType.Slash] = Random.Range(1f, 3f);
        dmg[(int) Damage.DamageType.Blunt] = Random.Range(0f, 1f);
        dmg[(int) Damage.DamageType.Pierce] = Random.Range(1f, 2f);
        return dmg;
    }

    public override void linkForm() {
        linkedForm = new SkullMonkeyForm();
    }

    public override void FixedUpdate() {
        base.FixedUpdate();
    }
}
