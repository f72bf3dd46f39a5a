/*
 * A click made while the left button is held asks the linked crafting panel to craft.
 */
using UnityEngine;

public class CraftButton : MonoBehaviour {
    public CraftingUI cUI;
    public virtual void OnMouseDown() {
        if (Input.GetMouseButton(0)) {
            cUI.tryToCraftItem();
        }
    }
}
