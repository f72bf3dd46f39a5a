/*
 * Runs the research screen. Start finds the background and the bookmark container and builds one
 * hidden bookmark per category. R toggles the background and bookmarks. Clicking a bookmark calls
 * showCategory, which resets panning and rebuilds icons for that category. While the screen is
 * shown, Update sets each icon to its item's position plus the drag displacement.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchUI : MonoBehaviour
{
    public bool displayed;
    /// <summary>
    /// Panning offset added to every icon. ResearchBackground changes it during drags, and
    /// showCategory resets it to zero.
    /// </summary>
    public Vector3 displacement = Vector3.zero;
    SpriteRenderer b;
    ResearchEngine e;
    ResearchCategory activeCategory;
    GameObject bookmarks;
    List<GameObject> researchIcons;
    public void updateResearchUI()
	{
        // Old bookmarks are destroyed before rebuilding so categories are not duplicated.
        foreach (Transform child in bookmarks.transform)
        { 
            Destroy(child.gameObject);      
        }
        createBookmarkObjects();
	}

    public void showCategory(string name)
    {
        displacement = Vector3.zero;
        foreach (GameObject g in researchIcons)
        {
            Destroy(g);
        }
        researchIcons.Clear();
        // Throws KeyNotFoundException if no category has this name.
        activeCategory = MainLoop.researchEngine.researchCategories[name];
        foreach (string s in activeCategory.researchItems.Keys)
        {
            GameObject g = activeCategory.researchItems[s].generateResearchIconObject();
            // Locked items return null and are left out, so moveIcons never looks them up.
            if (g != null)
                researchIcons.Add(g);
        }
    }
    public void createBookmarkObjects()
    {
        float size = b.transform.localScale.x;
        // Top-left corner of the background, with its x scale applied to both axes. A sprite 10
        // wide and 8 high at scale 2 gives (-10, 8).
        float x = -(b.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2) * size;
        float y = (b.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2) * size;
        Vector3 vec = new Vector3(x, y, 0);
        // i runs through odd numbers. For a bookmark of height 20, the first tab sits 12 below the
        // corner, at (-10 - 5) * 1 + 3. The next sits 42 below, at (-10 - 5) * 3 + 3, so tabs are
        // spaced by height plus 10.
        float i = 1;
        foreach (string s in e.researchCategories.Keys)
        {
            ResearchCategory c = e.researchCategories[s];
            GameObject bookmark = c.createBookMark();
            bookmark.transform.SetParent(this.bookmarks.transform);
            UnityHelper.zeroTransform(bookmark.transform);
            bookmark.transform.localPosition = vec + new Vector3(0, (-bookmark.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2 - 5) * i + 3, 0);
            i += 2;
        }
    }
    // Use this for initialization
    void Start()
    {
        b = this.transform.Find("Background").GetComponent<SpriteRenderer>();
        b.sortingOrder = DisplayLayers.interfaceLayer + 100;
        e = MainLoop.researchEngine;
        bookmarks = transform.Find("Bookmarks").gameObject;
        // Bookmarks are built here but stay hidden until R is pressed. researchIcons is created
        // afterwards, and this build never uses it.
        updateResearchUI();
        researchIcons = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown is true once per press, so holding R does not flip the screen every frame.
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (!displayed)
            {
                DisplayResearchUI();
            }
            else
            {
                HideResearchUI();
            }
        }
        if (displayed)
        {
            moveIcons();
        }
    }

    private void moveIcons()
    {
        foreach (GameObject o in researchIcons)
        {
            // Icon names equal item names, so each icon finds its item in activeCategory. A
            // category switch must go through showCategory to keep the list and activeCategory in
            // step.
            o.transform.localPosition = activeCategory.researchItems[o.name].position + displacement;
        }
    }

    void HideResearchUI()
    {
        hideBackground();
        hideBookmarks();
        hideIcons();
        displayed = false;
    }

    private void hideIcons()
    {
        // Destroys each child of the ResearchIcons object and empties the list, so the next
        // showCategory starts from nothing.
        foreach (Transform child in transform.Find("ResearchIcons"))
        {
            Destroy(child.gameObject);
        }
        researchIcons.Clear();

    }

    private void hideBookmarks()
    {
        // Bookmarks are kept and only hidden, with their colliders, so showing the UI again needs
        // no rebuild.
        foreach (Transform child in bookmarks.transform)
        {
            // Bookmarks are hidden, not destroyed, so showing the screen again needs no rebuild.
            child.GetComponent<SpriteRenderer>().enabled = false;
            child.GetComponent<BoxCollider>().enabled = false;
        }
    }

    private void hideBackground()
    {
        b.enabled = false;
        b.GetComponent<ResearchBackground>().enabled = false;
        // With the collider off, no mouse drags reach the background while it is hidden.
        b.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Only the background and bookmarks return, so icons appear again only once a bookmark is
    /// clicked, because hideIcons destroyed them.
    /// </summary>
    private void DisplayResearchUI()
    {
        enableBackground();
        enableBookmarks();
        displayed = true;
    }

    private void enableBookmarks()
    {
        foreach (Transform child in bookmarks.transform)
        {
            child.GetComponent<SpriteRenderer>().enabled = true;
            child.GetComponent<BoxCollider>().enabled = true;

        }
    }

    private void enableBackground()
    {
        b.enabled = true;
        b.GetComponent<ResearchBackground>().enabled = true;
        b.GetComponent<BoxCollider>().enabled = true;
    }
}
