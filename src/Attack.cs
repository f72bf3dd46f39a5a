/*
 * Turns a trigger contact into a hit. When a collider with a Mob enters, the faction matrix
 * decides whether the parent Mob is hostile to it; if so, the attack coroutine starts and the
 * attack particles play.
 */
using UnityEngine;

public class Attack : MonoBehaviour {
    public Mob m;
    public bool attacked;
    public bool splash;


    public virtual void Update() {
        // Reset every frame. A non-splash attack therefore hits at most one target between Update
        // calls, while splash hits every hostile that enters.
        attacked = false;
    }

    public virtual void Start() {
        m = transform.parent.GetComponent<Mob>();
    }

    public virtual void OnTriggerEnter(Collider c) {
        if (c.GetComponent<Mob>() != null) {
            if (attacked == false && MainLoop.fm.isHostile(m, c.GetComponent<Mob>())) {
                // The coroutine runs on this component, so deactivating the Attack child, as
                // Monster does on death, stops any pending damage.
                StartCoroutine(m.performAttack(c.GetComponent<Mob>()));
                activateAttackEffect();
                if (splash == false) {
                    attacked = true;
                }
            }
        }
        
    }

    public virtual void activateAttackEffect() {
        if (transform.Find("AttackEffect") != null) {
            transform.Find("AttackEffect").GetComponent<ParticleSystem>().Play();
        }
    }

    
}
