/*
 * Base class for rocks that tools wear down. A left click hands the rock to the active item's
 * Tool, which can call Chip. Chip subtracts strength from hardness; each time hardness reaches
 * zero, it resets and one fragment spawns while quantity lasts.
 */
using UnityEngine;

public class HarvastableRock : Entity
{
    public float hardness = 5;
    public float quantity = 10;
    public float originalHardness = 5;

    public override void OnMouseDown()
    {
        base.OnMouseDown();
        if (Input.GetMouseButton(0))
        {
            Item activeItem = MainLoop.a.activeItem;
            if (activeItem != null && activeItem.gameObject.GetComponent<Tool>() != null)
            {
                activeItem.gameObject.GetComponent<Tool>().leftClickOnObject(this.gameObject);
            }
        }
    }

    public virtual void Chip(float strength)
    {
        onChip();
        hardness -= strength;
        // With hardness 5 and strength 2, the third chip reaches -1. Hardness then resets to
        // originalHardness, and the excess is dropped.
        if (hardness <= 0)
        {
            // With the default quantity of 10, ten fragments spawn, and the eleventh run-out
            // destroys the rock.
            if (quantity > 0)
            {
                quantity--;
                hardness = originalHardness;
                spawnRockFragment();
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
    }

    public virtual void onChip()
    {
        // The chip particle effect plays only if a child named FragmentSystem exists.
        if (this.transform.Find("FragmentSystem") != null)
        {
            this.transform.Find("FragmentSystem").GetComponent<ParticleSystem>().Play();
        }
    }
    public virtual void spawnRockFragment()
    {
    }
}
