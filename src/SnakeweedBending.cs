/*
 * Survival research up and left of the root at (-200, 100), unlocked and requiring Basic Survival
 * Training.
 */
using UnityEngine;

public class SnakeweedBending : ResearchItem
{
    public SnakeweedBending()
    {
        researchIcon = Resources.Load<Sprite>("Sprites/UI/Research/ResearchIcons/Survival/CaneIco");
        position = new Vector3(-200, 100, 0);
        researchName = "Snakeweed Bending";
        requirements.Add("Basic Survival Training");
        unlocked = true;
    }
}
