/*
 * The base for creatures with health, per-type damage resistances, a global attack cooldown and
 * sprite-based movement. initiateAttack triggers the animation and enables the child Attack
 * collider for attackTime seconds. The Attack component then runs performAttack, which tests the
 * hit on a copy to play the hit effect early, waits attackDelay, and then applies the real damage,
 * knockback and on-hit effects. Update ticks the cooldown down and disables the collider when the
 * window ends. Damage that comes to zero after resistances does nothing, and hp at or below zero
 * calls die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mob : Entity {
    public bool dead;
    /// <summary>
    /// Holds the direction of the last knockback with y zeroed. Monster uses it to launch the
    /// corpse and uses its x sign to mirror the corpse.
    /// </summary>
    public Vector3 knockback = Vector3.one;
    public float[] DamageResistances;

    public float movementSpeed;

    /// <summary>
    /// Starts at 3, so no attack can begin during the first 3 seconds.
    /// </summary>
    public float globalAttackCooldown = 3f;
    public bool lastFrameAttacked;
    public float attackTimeCounter;
    /// <summary>
    /// attackDelay is the wait inside performAttack between the hit effect and the real damage.
    /// attackTime is how long the Attack collider stays enabled after initiateAttack.
    /// </summary>
    public float attackDelay = 0.3f;
    public float attackTime = 0.1f;

    public float hp = 10f;
    public float hpMax = 10f;

    public enum Affiliation {
        Ossimians, Humans, Warniaks, NotSet
    }
    /// <summary>
    /// The NotSet row and column stay at 0 in FactionMatrix, so a mob left at NotSet is hostile to
    /// nothing and nothing is hostile to it.
    /// </summary>
    public Affiliation af = Affiliation.NotSet;

    private float spriteScale = 1f;

    public override void Start() {
        base.Start();
        int dTypeCount = System.Enum.GetNames(typeof(Damage.DamageType)).Length;
        DamageResistances = new float[dTypeCount];
        // Every resistance starts at 0, so damage passes through unreduced until something raises
        // a resistance.
        for (int i = 0; i < dTypeCount; i++) {
            DamageResistances[i] = 0;
        }
    }

    public virtual float[] rollForDamage() {
        // Sized like DamageResistances so the slots line up in reduceDamageByResistances. The base
        // roll is 0 to 2 slash only, so a roll of 0 deals nothing.
        float[] dmg = new float[DamageResistances.Length];
        dmg[(int) Damage.DamageType.Slash] = Random.Range(0,2f);
        return dmg;
    }

    public virtual IEnumerator performAttack(Mob mob) {
        float[] dmg = rollForDamage();
        //check if we would damge other mob, and if we did, play effect
        if (mob.damageMobOnlyTest(dmg)) {
            mob.playHitEffect();
        }
        yield return new WaitForSeconds(attackDelay);
        applyEffectsOnHitAlways(mob);
        // The test reduces a copy, so resistances come off once, here.
        if (mob.damageMob(dmg)) {
            applyKnockback(mob);
            applyEffectsOnHit(mob);
        }
    }

    public virtual void applyKnockback(Mob m) {
        Vector3 dir = (m.transform.position - transform.position).normalized;
        dir.y = 0;
        // The direction is normalized before y is zeroed, so a target above or below gets a
        // flatter push slower than 15. The stored direction later aims the corpse flight.
        m.GetComponent<Rigidbody>().velocity = dir * 15;
        m.knockback = dir;
    }

    //This is used to check if we would damage the other, and if so, run an effect. We want to
    //run the effect before the actual damage.
    public bool damageMobOnlyTest(float[] dmg) {
        // The clone keeps the caller's array intact, because reduceDamageByResistances writes into
        // the array it is given.
        dmg = reduceDamageByResistances((float[]) dmg.Clone());
        float totalDamage = 0;
        for (int i = 0; i < dmg.Length; i++) {
            totalDamage += dmg[i];
        }

        if (totalDamage > 0) {
            return true;
        }
        return false; 
    }

    public void playHitEffect() {
        if (transform.Find("HitImpact") != null) {
            transform.Find("HitImpact").GetComponent<ParticleSystem>().Play();
        }
    }

    public virtual void initiateAttack(float cooldown) {
        
        // Sets the timer to cooldown rather than adding to it. The Attack collider is disabled
        // again by Update.
        if (globalAttackCooldown <= 0) {
            attackTimeCounter = attackTime;
            transform.Find("Sprite").GetComponent<Animator>().SetTrigger("Attack");
            globalAttackCooldown = cooldown;
            transform.Find("Attack").GetComponent<BoxCollider>().enabled = true;
            lastFrameAttacked = true;
        }
    }

    private void applyEffectsOnHitAlways(Mob mob) {

    }
    public virtual void applyEffectsOnHit(Mob mob) {

    }

    public virtual bool damageMob(float[] dmg) {
        // Unlike the test, this reduces the caller's array in place.
        dmg = reduceDamageByResistances(dmg);
        float totalDamage = 0;
        for (int i = 0; i < dmg.Length; i++) {
            totalDamage += dmg[i];
        }
        // For example, slash 1.5 and blunt 0.5 against resistances of 1 and 1 leaves 0.5 + 0, so
        // hp drops from 10 to 9.5.
        if (totalDamage > 0) {
            transform.Find("Sprite").GetComponent<Animator>().SetTrigger("Damaged");
            hp -= totalDamage;            
            if (hp <= 0) {
                die();
            }
            return true;
        }
        return false;        
    }

    public virtual void die() {
        // dead is set first so that Monster's Update and FixedUpdate stop stepping the AI.
        dead = true;
        onDeath();
        createCorpse();
    }

    public virtual void onDeath() {

    }

    public virtual void createCorpse() {

    }

    public float[] reduceDamageByResistances(float[] dmg) {
        // Subtracts slot by slot and clamps at 0, so a resistance never heals. dmg must be no
        // longer than DamageResistances.
        for (int i = 0; i < dmg.Length; i++) {
            dmg[i] -= DamageResistances[i];
            if (dmg[i] < 0) {
                dmg[i] = 0;
            }
        }
        return dmg;
    }

    public virtual void flipMob(float dir) {
        // A zero x offset keeps the current facing instead of taking Sign(0), which Unity returns
        // as 1.
        if (dir == 0) {
            return;
        }
        transform.Find("Sprite").localScale = new Vector3(Mathf.Sign(dir), spriteScale, spriteScale);
    }
    
    public virtual bool MoveTo(Vector3 destination) {
        Vector3 dir = destination - transform.position;
        flipMob(dir.x);
        // Within 2 units counts as arrival: the walk animation stops, and true tells callers such
        // as BasicMonsterAI to attack.
        if (dir.magnitude <= 2) {
            transform.Find("Sprite").GetComponent<Animator>().SetFloat("MoveSpeed", 0);
            return true;
        }
        transform.Find("Sprite").GetComponent<Animator>().SetFloat("MoveSpeed", movementSpeed);
        // The step is movementSpeed scaled by MathHelp.SquareRootOfTwo in the xz plane with no
        // time factor, so the distance covered depends on how often MoveTo is called.
        transform.position += new Vector3(dir.x, 0, dir.z).normalized * movementSpeed * MathHelp.SquareRootOfTwo;
        return false;
    }

    public static bool isMob(GameObject gameObject) {
        if (gameObject.GetComponent<Mob>() != null) {
            return true;
        }
        return false;
    }

    public virtual float calculateSpeed() {
        return 0.5f;
    }

    public override void Update() {
        base.Update();
        // Counts down in frame time and can end slightly below zero, which still reads as ready.
        if (globalAttackCooldown > 0) {
            globalAttackCooldown -= Time.deltaTime;
        }
        // The collider stays enabled while attackTimeCounter is positive. It is disabled on the
        // first frame that finds the counter at or below zero.
        if (lastFrameAttacked) {
            if (attackTimeCounter > 0) {
                attackTimeCounter -= Time.deltaTime;
            } else {
                if (transform.Find("Attack") != null) {
                    transform.Find("Attack").GetComponent<BoxCollider>().enabled = false;
                }
                lastFrameAttacked = false;
            }
        }
    }
}
