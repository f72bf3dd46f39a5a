/*
 * Axe tool: when a clicked object is a tree within activationRange of the protagonist, each click
 * chops it and lowers its hardness, and the tree falls once hardness drops below zero.
 */
using UnityEngine;

public class Axe : Tool
{


    public override void leftClickOnObject(GameObject g)
    {
        base.leftClickOnObject(g);

        if ((g.transform.position - MainLoop.a.transform.position).magnitude > activationRange)
        {
            return;
        }

        if (g.GetComponent<Tree>() != null)
        {
            Tree t = g.GetComponent<Tree>();
            t.Chop();
            t.hardness -= 1;
            // A hardness of 2 falls on the third hit in range, going 1, then 0, then -1.
            if(t.hardness < 0)
            {
                t.Fell();
            }
        }
    }
}
