/*
 * Base crafting panel whose recipe cycling and crafting do nothing until a subclass overrides
 * them.
 */
using UnityEngine;

public class CraftingUI : MonoBehaviour {
    public CraftingStation cs;

    public virtual void cycleRecipe(int dir) {
        
    }
    public virtual void tryToCraftItem() {
        
    }
}
