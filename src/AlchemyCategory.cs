/*
 * Builds the Alchemy research category, unlocked, with its bookmark sprite and one research item.
 */
using UnityEngine;

public class AlchemyCategory : ResearchCategory
{
    public AlchemyCategory(string s)
    {
        categoryTab = Resources.Load<Sprite>("Sprites/UI/Research/Bookmarks/AlchemyBookmark");
        unlocked = true;
        categoryName = s;

        EquivalentExchange e = new EquivalentExchange();
        // Added straight to the dictionary, so unlike addResearchItem this does not set the item's
        // rc.
        researchItems.Add(e.researchName, e);
    }
}
