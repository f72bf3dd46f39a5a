/*
 * A plant that pricks the Artificer. When an object named Artificer enters its trigger, that
 * object takes 1 pierce damage, and the bramble starts closing if it is neither closed nor
 * closing. While closing, every direct child turns about z toward 0 by at most 3 degrees per
 * frame. Researching it shows a message and grants 2 Biology research points.
 */
using UnityEngine;

public class LivingBramble : Plant {

    public float closeCounter;
    public bool closed;
    public bool closing;
    public float closeTime = 1f;
    public float closeRegen = 5f;

    public static string prefabPath = "Prefabs/Plants/Bramble";

    public class LivingBrambleForm : Form {
        public LivingBrambleForm() {
            formId = "livingbramble";
            type = EntityType.Plant;
        }

        public override GameObject castForm() {
            GameObject go = Instantiate(Resources.Load<GameObject>(LivingBramble.prefabPath));
            linkedObject = go;
            go.GetComponent<LivingBramble>().linkedForm = this;
            return go;

        }
    }

    public override void researchEntity() {
        base.researchEntity();
        MainLoop.showMessage("You've researched Living Bramble!");
        MainLoop.a.grantResearchPoints(ResearchEngine.ResearchPoints.Biology.ToString(), 2);
    }

    public override void linkForm() {
        linkedForm = new LivingBrambleForm();
    }

    public void OnTriggerEnter(Collider c) {
        if (c.gameObject.name == "Artificer") {
            // Damage is dealt on every entry, even while the bramble is already closing.
            float[] dmg = Damage.initDamageArray();
            dmg[(int) Damage.DamageType.Pierce] = 1;
            c.gameObject.GetComponent<Artificer>().damageMob(dmg);
            if (closed == false && closing == false) {
                startClosingBramble();
            }
        }
    }

    public void startClosingBramble() {
        closing = true;
        closeCounter = 0;
    }

    public override void Start() {
        base.Start();
    }

    public override void Update() {
        base.Update();
        if (closing) {
            foreach (Transform child in transform) {
                Vector3 rot = child.localRotation.eulerAngles;
                // MoveTowardsAngle takes the shortest way round. For example, a child at 350
                // degrees passes 353, 356 and 359 and reaches 0 on the fourth frame.
                rot.z = Mathf.MoveTowardsAngle(rot.z, 0, 3f);
                child.localRotation = Quaternion.Euler(rot);
            }
        }
        
    }
}
