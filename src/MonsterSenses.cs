/*
 * A trigger sensor on a monster's child. A hostile Mob that enters becomes the aggro target if
 * there is none; otherwise checkForAggroSwitch is consulted. When the current target leaves, aggro
 * is cleared.
 */
using UnityEngine;

public class MonsterSenses : MonoBehaviour {
    public Monster m;
    public virtual void OnTriggerExit(Collider c) {
        if (m.aggro != null && c.gameObject == m.aggro) {
            m.aggro = null;
        }
    }

    public virtual void OnTriggerEnter(Collider c) {

        if (c.GetComponent<Mob>() !=null && MainLoop.fm.isHostile(m, c.GetComponent<Mob>())) {
            if (m.aggro == null) {
                m.startChasing(c.GetComponent<Mob>());
            } else {
                m.checkForAggroSwitch(c.GetComponent<Mob>());
            }
        }
    }


    public virtual void Update() {
        
    }

	public virtual void Start () {
        // Expects to sit on a direct child of the Monster it serves.
        m = transform.parent.GetComponent<Monster>();        
    }
     
}
