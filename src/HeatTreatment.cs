/*
 * Survival research at (200, 100), unlocked from the start and requiring Basic Survival Training.
 */
using UnityEngine;

public class HeatTreatment : ResearchItem
{
    public HeatTreatment()
    {
        researchIcon = Resources.Load<Sprite>("Sprites/UI/Research/ResearchIcons/Survival/BrickIco");
        position = new Vector3(200, 100, 0);
        researchName = "Heat Treatment";
        requirements.Add("Basic Survival Training");
        unlocked = true;
    }
}
