/*
 * Mouse behaviour for one research icon. Entering creates a child Text tooltip with the item's
 * name 50 units above the icon, and leaving destroys it. While a tooltip exists, Update asks for
 * it to be positioned each frame. A left click opens a completed item's description; for an
 * unlocked item it instead checks for writing implements, no scroll for this item, and a free
 * inventory slot.
 */
using UnityEngine;

public class ResearchIcon : MonoBehaviour
{
    /// <summary>
    /// Set by ResearchItem.generateResearchIconObject when the icon is built.
    /// </summary>
    public ResearchItem r;

    public GameObject toolTip;
    public void Update()
    {
        if (this.toolTip != null)
        {
            positionToolTipAtMouse();
            
        }
    }

    public void positionToolTipAtMouse()
    {
    }

    public void OnMouseExit()
    {
        Destroy(toolTip);
        // Destroy happens at frame end, so the field is cleared now for the null checks in Update
        // and OnMouseEnter.
        toolTip = null;
    }
    public void OnMouseEnter()
    {
        // The null check keeps repeated enter events from stacking tooltips.
        if (this.toolTip == null)
        {
            GameObject obj = new GameObject();
            obj.transform.SetParent(this.gameObject.transform);
            UnityHelper.zeroTransform(obj.transform);
            obj.name = this.name + "ToolTip";
            obj.transform.localPosition = new Vector3(0,50,0);
            obj.AddComponent<UnityEngine.UI.Text>().text = r.researchName;
            obj.GetComponent<UnityEngine.UI.Text>().font = MainLoop.font;
            obj.GetComponent<UnityEngine.UI.Text>().alignment = TextAnchor.MiddleCenter;
            toolTip = obj;
        }
    }
    public void OnMouseOver()
    {
    }

    public void OnMouseDown()
    {
        if (Input.GetMouseButton(0))
        {
            if (r.complete)
            {
                r.openResearchDescriptionUI();
            }
            else if(r.unlocked && MainLoop.a.checkInventoryForWritingImplements() && MainLoop.a.doesNotHaveResearchScroll(r) && MainLoop.a.hasAtLeastOneFreeSlot())
            {
            }
        }
    }

}
