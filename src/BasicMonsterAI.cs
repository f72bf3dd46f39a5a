/*
 * Drives a monster on each physics step. With an aggro target, it walks toward it and attacks once
 * MoveTo reports arrival. Without one, it wanders between random nearby points, picking a new
 * point after each timed leg.
 */
using UnityEngine;

public class BasicMonsterAI : MonsterAI {
    
    public float frolickCounter = 0;
    public float frolickTime = 3;
    /// <summary>
    /// Negative infinity means no destination has been chosen yet; frolickAround compares against
    /// it.
    /// </summary>
    public Vector3 frolickDestination = Vector3.negativeInfinity;

    public override void controlMonster() {
        base.controlMonster();
        
    }

    public override void fixedControlMonster() {
        base.fixedControlMonster();
        if (m.aggro != null) {
            if (m.MoveTo(m.aggro.transform.position)) {
                performAttack();
            }
            if (isHPLow()) {
                runAway();
            }
        } else {
            frolickAround();
        }
    }

    public void performAttack() {
        if (m.globalAttackCooldown <= 0) {
            m.initiateAttack(m.attackCooldownTime);
        }
    }

    public void runAway() {

    }

    public virtual bool isHPLow() {
        return false;
    }

    public virtual void frolickAround() {
        // Each call does one thing: picks a point, ends the leg and clears the point, or advances
        // the timer and walks. The first leg lasts the initial 3 seconds, and later legs last a
        // random 2 to 5 seconds.
        if (frolickDestination.Equals(Vector3.negativeInfinity)) {
            chooseFrolickDestination();
        } else if (frolickTime < frolickCounter) {
            frolickTime = Random.Range(2f, 5f);
            frolickCounter = 0;
            frolickDestination = Vector3.negativeInfinity;
        } else {
            frolickCounter += Time.deltaTime;
            m.MoveTo(frolickDestination);
        }
    }

    public virtual void chooseFrolickDestination() {
        // Offsets are drawn on x and z only, up to 10 units each way, at the monster's current
        // height.
        frolickDestination = m.transform.position + new Vector3(Random.Range(-10f, 10f),0,Random.Range(-10f,10f));
    }
}
