/*
 * One node in a research tree: its name, icon, position in the category view, prerequisite names,
 * and unlocked and complete flags. completeResearch and unlockResearch set their flag and notify
 * both the engine and the owning category, so re and rc must be set before either is called.
 * generateResearchIconObject builds a clickable icon for an unlocked item, white when complete and
 * grey otherwise, with a line to each prerequisite; a locked item yields null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResearchItem 
{
    private enum ResearchType
    {
        BasicSurvival,
        Alchemy,
        Biology,
        Astronomy,
        Geomancy,
        Thaumaturgy,
        Divination,
        Witchcraft,
        Necromancy,
        Golemancy
    }
    public string researchName = string.Empty;
    public bool unlocked;
    public bool complete;
    /// <summary>
    /// Names of prerequisite items, each of which must be a key in the same category's
    /// researchItems.
    /// </summary>
    public List<string> requirements;
    public Sprite researchIcon;
    public Vector3 position;
    /// <summary>
    /// Assigned by ResearchCategory.addResearchItem.
    /// </summary>
    public ResearchCategory rc;
    public ResearchEngine re;
    public ResearchItem()
    {
        requirements = new List<string>();
    }

    public virtual void completeResearch()
    {
        complete = true;
        re.onCompleteResearch();
        rc.onCompleteResearch();
    }
    public virtual void unlockResearch()
    {
        unlocked = true;
        re.onUnlockResearch();
        rc.onUnlockResearch();
    }

    public virtual GameObject generateResearchIconObject()
    {
        if ( unlocked )
        {
            GameObject icon = new GameObject();
            icon.AddComponent<SpriteRenderer>().sprite = researchIcon;
            icon.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 103;
            // Parented under the scene object named ResearchIcons, whose children
            // ResearchUI.hideIcons destroys.
            icon.transform.SetParent(GameObject.Find("ResearchIcons").transform);
            icon.AddComponent<BoxCollider>();
            Vector3 v = icon.GetComponent<BoxCollider>().size;
            // A depth of 2 gives the flat sprite's collider thickness for mouse hits.
            v.z = 2f;
            icon.GetComponent<BoxCollider>().size = v;
            icon.AddComponent<ResearchIcon>().r = this;
            if (complete)
            {
                icon.GetComponent<SpriteRenderer>().color = Color.white;
            }
            else
            {
                icon.GetComponent<SpriteRenderer>().color = Color.grey;
            }
            UnityHelper.zeroTransform(icon.transform);
            icon.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            foreach (string req in requirements)
            {
                // Requirements are looked up only in this item's own category, and an unknown name
                // throws KeyNotFoundException.
                ResearchItem required = rc.researchItems[req];
                GameObject obj = new GameObject();
                obj.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/Research/researchline");
                obj.transform.SetParent(icon.transform);
                UnityHelper.zeroTransform(obj.transform);
                // The line sits halfway between the two items, in the icon's local space. For Heat
                // Treatment at (200, 100), with the root at the origin, that is (-100, -50).
                obj.transform.localPosition = (required.position - position) / 2;
                obj.GetComponent<SpriteRenderer>().sortingOrder = icon.GetComponent<SpriteRenderer>().sortingOrder - 1;
                Vector3 difference = position - required.position;
                // Planar distance used as the line's x scale. For Heat Treatment it is sqrt(200² +
                // 100²) ≈ 223.6.
                float length = Mathf.Sqrt(Mathf.Pow(difference.x, 2) + Mathf.Pow(difference.y, 2));
                obj.transform.localScale = new Vector3(length, 2f, 1);
                // Asin gives only -90 to 90 degrees, so multiplying by the sign of the x gap
                // mirrors the angle for items left of their requirement. Heat Treatment gets
                // asin(100 / 223.6) ≈ 26.6°. Snakeweed Bending at (-200, 100) gets -26.6°, and
                // Herb Lore at (-200, 0) gets 0°.
                float angle = Mathf.Asin((difference.y) / (length)) * Mathf.Rad2Deg;
                angle *= Mathf.Sign(position.x - required.position.x);
                obj.transform.localRotation = Quaternion.Euler(0, 0, angle);
                obj.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }

            // Added after the transform is zeroed; ResearchUI.moveIcons then overwrites it each
            // frame with position plus displacement.
            icon.transform.localPosition += position;
            // The icon name is the key moveIcons uses to find this item again.
            icon.name = researchName;
            
            return icon;
        }
        return null;
    }

    public void openResearchDescriptionUI()
    {
    }
}
