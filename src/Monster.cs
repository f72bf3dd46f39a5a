/*
 * A Mob with an AI, an aggro target and a flying-corpse death. While it is alive, Update and
 * FixedUpdate hand control to the MonsterAI given by setAI. On death, the Attack and Senses
 * children are deactivated and the body is launched along knockback while spinning about y. Its
 * first collision after that destroys it and spawns the corpse prefab in its place. Clicking it
 * makes MainLoop.a attack, with its active Tool if it has one and bare-handed otherwise.
 */
using UnityEngine;

public class Monster : Mob {
    public string corpsePrefabPath;
    public GameObject aggro;

    private MonsterAI mAI;
    
    public bool corpseFlying;

    /// <summary>
    /// The cooldown that BasicMonsterAI passes to initiateAttack.
    /// </summary>
    public float attackCooldownTime = 3;

    public override void OnMouseDown() {
        base.OnMouseDown();
        Item item = MainLoop.a.activeItem;
        if (item != null) {
            if (item.GetComponent<Tool>() != null) {
                item.GetComponent<Tool>().performAttack(this);
            } else {
                MainLoop.a.initiateAttack(MainLoop.a.handToHandCooldown);
            }
        } else {
            MainLoop.a.initiateAttack(MainLoop.a.handToHandCooldown);
        }
    }

    public virtual void setAI(MonsterAI a) {
        mAI = a;
        // Links both ways so the AI can reach this monster through its m field.
        a.m = this;
    }

    public virtual void checkForAggroSwitch(Mob mob) {

    }

    public virtual void startChasing(Mob mob) {
        aggro = mob.gameObject;
    }

    public override void Update() {
        base.Update();
        // The AI stops at death, here and in FixedUpdate.
        if (mAI != null && dead == false) {
            mAI.controlMonster();
        }
    }

    public void OnCollisionEnter(Collision collision) {
        if (dead && corpseFlying) {
            // Cleared before spawning so that another collision in the same step cannot spawn a
            // second corpse.
            corpseFlying = false;
            Destroy(gameObject);
            GameObject body = Instantiate(Resources.Load<GameObject>(corpsePrefabPath));
            // An x scale of -1 or 1 mirrors the corpse toward the side it was knocked to.
            body.transform.localScale = new Vector3(Mathf.Sign(knockback.x), 1, 1);
            body.transform.position = transform.position;
        }
    }

    public override void die() {
        base.die();
        deactivateMonsterComponents();
        startFlying();
    }

    public void startFlying() {
        corpseFlying = true;
        // Freezing x and z rotation lets the body spin only about y, as set below.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        // After a knockback, knockback is a unit xz direction, so this gives speed 10; before any
        // knockback it is still (1,1,1).
        GetComponent<Rigidbody>().velocity = 10 * knockback;
        GetComponent<Rigidbody>().angularVelocity = new Vector3(0,Mathf.Sign(knockback.x) * 10,0);
        transform.Find("Sprite").GetComponent<Animator>().SetBool("Dead", true);
    }

    public void deactivateMonsterComponents() {
        transform.Find("Attack").gameObject.SetActive(false);
        transform.Find("Senses").gameObject.SetActive(false);
    }

    public virtual void FixedUpdate() {
        if (mAI != null && dead == false) {
            mAI.fixedControlMonster();
        }
    }

    public override void flipMob(float dir) {
        base.flipMob(dir);
        // Mirrors the effect position, the effect scale and the hitbox center to the facing side.
        // Taking the absolute value first means repeated calls with the same sign leave them in
        // place.
        Vector3 localpos = transform.Find("Attack").Find("AttackEffect").localPosition;
        localpos.x = Mathf.Abs(localpos.x) * Mathf.Sign(dir);
        transform.Find("Attack").Find("AttackEffect").localPosition = localpos;
        Vector3 localscale = transform.Find("Attack").Find("AttackEffect").localScale;
        localscale.x = Mathf.Abs(localscale.x) * Mathf.Sign(dir);
        transform.Find("Attack").Find("AttackEffect").localScale = localscale;
        Vector3 boxcenter = transform.Find("Attack").GetComponent<BoxCollider>().center;
        boxcenter.x = Mathf.Abs(boxcenter.x) * Mathf.Sign(dir);
        transform.Find("Attack").GetComponent<BoxCollider>().center = boxcenter;
    }
}
