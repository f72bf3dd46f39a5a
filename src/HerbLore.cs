/*
 * Survival research 200 left of the root, level with it, unlocked and requiring Basic Survival
 * Training.
 */
using UnityEngine;

public class HerbLore : ResearchItem
{
    public HerbLore()
    {
        researchIcon = Resources.Load<Sprite>("Sprites/UI/Research/ResearchIcons/Survival/WoodIco");
        position = new Vector3(-200, 0, 0);
        researchName = "Herb Lore";
        requirements.Add("Basic Survival Training");
        unlocked = true;
    }
}
