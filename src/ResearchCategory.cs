/*
 * A research tab: its items keyed by name, a bookmark sprite and an unlocked flag. It builds the
 * hidden bookmark object that ResearchUI places. Its unlock and complete hooks do nothing here,
 * for subclasses to override.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchCategory 
{
    public string categoryName = string.Empty;
    public bool unlocked;
    public Sprite categoryTab;
    public Dictionary<string, ResearchItem> researchItems = new Dictionary<string, ResearchItem>();

    public virtual void addResearchItem(ResearchItem r)
    {
        // Add throws on a duplicate researchName. Setting rc lets the item find its requirements
        // among its siblings.
        researchItems.Add(r.researchName, r);
        r.rc = this;
    }

    public virtual void onUnlockResearch()
    {

    }
    public virtual void onCompleteResearch()
    {

    } 
    public GameObject createBookMark()
    {
        GameObject bookmark = new GameObject();
        bookmark.AddComponent<SpriteRenderer>().sprite = this.categoryTab;
        // This is one layer above the research background, which ResearchUI draws at
        // interfaceLayer + 100.
        bookmark.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 101;
        // ResearchBookmark uses this name as the key back into researchCategories.
        bookmark.name = categoryName;
        // Stays hidden, its collider off too, until the research UI is shown.
        bookmark.GetComponent<SpriteRenderer>().enabled = false;
        bookmark.AddComponent<BoxCollider>();
        // Adds 1 to the collider's z size, giving the flat sprite depth for mouse clicks.
        bookmark.GetComponent<BoxCollider>().size += new Vector3(0, 0, 1);
        bookmark.GetComponent<BoxCollider>().enabled = false;
        bookmark.AddComponent<ResearchBookmark>();
        return bookmark;
    }
}
