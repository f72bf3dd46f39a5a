/*
 * Click handler on a category bookmark. The object's name is the category key, and the category
 * shows only if it is unlocked.
 */
using UnityEngine;

public class ResearchBookmark : MonoBehaviour
{
    ResearchUI r;
    ResearchCategory rc;
    public void OnMouseDown()
    {
        if (rc.unlocked)
        {  
            r.showCategory(this.gameObject.name);
        }
    }
	public void Start ()
    {
        r = GameObject.Find("ResearchUI").GetComponent<ResearchUI>();
        // Throws if no category has this name.
        rc = MainLoop.researchEngine.researchCategories[this.gameObject.name];
	}

}
