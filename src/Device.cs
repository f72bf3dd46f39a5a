/*
 * Base for clickable devices: a click within activationRange of MainLoop.a's position runs the
 * left- or right-click hook, which subclasses override.
 */
using UnityEngine;

public class Device : Entity
{
    public float activationRange = 2f;

    public override void OnMouseDown()
    {
        base.OnMouseDown();
        if (isInActivationRange())
        {
            if (Input.GetMouseButton(0)) activateByLeftClick();
            else if (Input.GetMouseButton(1)) activateByRightClick();
        }

    }

    public virtual void activateByLeftClick()
    {

    }

    public virtual void activateByRightClick()
    {

    }

    public virtual bool isInActivationRange()
    {
        // The check is strictly less than, so a distance exactly equal to activationRange is out
        // of range.
        if ((MainLoop.a.transform.position - transform.position).magnitude < activationRange) return true;
        else return false;
    }
}
