/*
 * Holds the research data. On Awake it creates the item and category tables, registers the
 * Survival and Alchemy categories, and assigns colours to three research-point types.
 * ResearchPoints names the point types, whose ToString names serve as string keys. Completion and
 * unlock notifications from items both lead to the same requirement check.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchEngine : MonoBehaviour
{
    public enum ResearchPoints
    {
        Biology,
        Merakology,
        Survival,
        Geology,
        Thaumology,
        Witchcraft,
        Alchemy,
        Mysticism,
        Naming,
        Arcana,
        Abjuration,
        Invocation,
        Theurgy,
        Demonology,
        Alteration,
        Runes,
        Taxonomy
    }
    public Dictionary<string, ResearchItem> researchDict;

    public Dictionary<string, ResearchCategory> researchCategories;

    public Dictionary<string, Color> researchColors;
    public void Awake()
    {
        researchDict = new Dictionary<string, ResearchItem>();
        researchCategories = new Dictionary<string, ResearchCategory>();
        // Categories are filled in Awake so they exist before the bookmarks' and ResearchUI's
        // Start methods look them up.
        initiateResearchCategories();

        researchColors = new Dictionary<string, Color>();
        // Keys are enum names such as "Biology", the same string Snakeweed passes to
        // grantResearchPoints.
        researchColors.Add(ResearchPoints.Biology.ToString(), Color.green);
        researchColors.Add(ResearchPoints.Survival.ToString(), Color.red);
        researchColors.Add(ResearchPoints.Alchemy.ToString(), Color.magenta);
    }

    public void initiateResearchCategories()
    {
        // The key and categoryName must match, because bookmarks are named by categoryName and
        // looked up by this key.
        researchCategories.Add("Survival", new SurvivalCategory("Survival"));
        researchCategories.Add("Alchemy", new AlchemyCategory("Alchemy"));
    }
    public void onCompleteResearch()
    {
        checkResearchUnlockRequirements();
    }
    void checkResearchUnlockRequirements()
    {
        foreach (string key in researchDict.Keys)
        {
        }
    }
    public void onUnlockResearch()
    {
        checkResearchUnlockRequirements();
    }
}
