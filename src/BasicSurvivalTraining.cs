/*
 * The root survival research: placed at the view's origin, already unlocked and complete, with no
 * requirements.
 */
using UnityEngine;

public class BasicSurvivalTraining : ResearchItem
{
    public BasicSurvivalTraining()
    {
        researchIcon = Resources.Load<Sprite>("Sprites/UI/Research/ResearchIcons/Survival/AxeIco");
        position = Vector3.zero;
        researchName = "Basic Survival Training";
        unlocked = true;
        complete = true;
    }
}
