/*
 * Base for held tools: a left click triggers the Hit animation on the object named Hand, and
 * subclasses add effects within activationRange.
 */
using UnityEngine;

public class Tool : Item {

    public float activationRange = 5f;

    public virtual void leftClickOnObject(GameObject g)
    {
        startToolAnimation();
        
    }

    public virtual void startToolAnimation()
    {
        GameObject.Find("Hand").GetComponent<Animator>().SetTrigger("Hit");
    }

    public virtual void rightClickOnObject(GameObject g)
    {

    }

    public virtual void performAttack(Mob m)
    {

    }
}
