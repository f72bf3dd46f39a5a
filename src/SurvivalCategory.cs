/*
 * The unlocked Survival tab. Its four items go through addResearchItem so each gets its rc, and
 * Basic Survival Training is the prerequisite the other three name.
 */
using UnityEngine;

public class SurvivalCategory : ResearchCategory
{

    public SurvivalCategory(string s)
    {
        categoryTab = Resources.Load<Sprite>("Sprites/UI/Research/Bookmarks/SurvivalBookmark");
        unlocked = true;
        categoryName = s;
        addResearchItem(new BasicSurvivalTraining());
        addResearchItem(new HeatTreatment());
        addResearchItem(new HerbLore());
        addResearchItem(new SnakeweedBending());
    }
}
