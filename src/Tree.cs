/*
 * Base tree entity. Left-clicking with an item passes the tree to that item's Tool, and clicking
 * with no item calls shakeTheTree. Chop starts a short wobble, and Fell starts a turn about y
 * toward 90 degrees, after which spawnWood runs and the tree is destroyed. Update times both with
 * counters against chopTime and fellTime.
 */
using UnityEngine;

public class Tree : Entity
{
    public float hardness = 10;
    public float chopTime = 0.5f;
    public float chopCounter;
    public float fellTime = 0.5f;
    public float fellCounter;
    bool chopped;
    bool felled;

    public override void OnMouseDown()
    {
        if (Input.GetMouseButton(0))
        {
            Item activeItem = MainLoop.a.activeItem;
            if (activeItem != null)
            {
                if (activeItem.gameObject.GetComponent<Tool>() != null)
                {
                    activeItem.gameObject.GetComponent<Tool>().leftClickOnObject(this.gameObject);
                }
            }
            else
            {
                shakeTheTree();
            }
        }
    }

    public virtual void shakeTheTree()
    {

    }
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        if (felled)
        {
            // Once fellCounter exceeds fellTime (0.5 s by default), wood spawns and the object is
            // destroyed at frame end.
            if (fellCounter > fellTime)
            {
                spawnWood();
                Destroy(this.gameObject);
                fellTime = 0;
            }
            else
            {
                // MoveTowards steps the y angle by at most 2 degrees per frame. At 60 fps, 0.5 s
                // is 30 frames, so a tree starting at 0 turns to about 60 degrees.
                transform.rotation = Quaternion.Euler(0, Mathf.MoveTowards(transform.rotation.eulerAngles.y,90,2),0);
                fellCounter += Time.deltaTime;
            }
        }
        // Chopping is skipped once felled, so the wobble never overwrites the fall rotation.
        if (chopped && !felled)
        {
            if (chopCounter > chopTime)
            {
                // After chopTime the tree snaps upright and chopped clears, so a later Chop
                // wobbles again from a zero counter.
                transform.rotation = Quaternion.Euler(0, 0, 0);
                chopped = false;
                chopCounter = 0;
            }
            else
            {
                // A sine at 8 rad/s times 5 swings the y angle between -5 and 5 degrees.
                transform.rotation = Quaternion.Euler(0, Mathf.Sin(Time.time*8) * 5, 0);
                chopCounter += Time.deltaTime;
            }
        }
    }
    public virtual void spawnWood()
    {

    }
    public virtual void Chop()
    {
        chopped = true;
    }
    public virtual void Fell()
    {
        felled = true;
    }
}
