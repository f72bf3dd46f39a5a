/*
 * A device that keeps a list of recipes, one of them active, and crafts the active one on request.
 * A left click within range opens the station's panel. Subclasses supply the panel and the
 * produced item. Crafting takes the recipe's ingredients from the Artificer's items and then
 * produces the result. Callers such as the shuttle panel check the counts first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CraftingStation : Device
{
    public List<Recipe> recipes = new List<Recipe>();
    public Recipe activeRecipe;
    public bool UIOpen = false;

    public override void Start()
    {
        base.Start();
        // With no active recipe, cycleRecipe(0) picks the first unlocked one, so recipes must be
        // added before this runs, as Shuttle does.
        cycleRecipe(0);
    }

    public virtual void cycleRecipe(int dir)
    {
        List<Recipe> unlockedRecipes = getUnlockedRecipes();
        if (activeRecipe == null)
        {
            activeRecipe = unlockedRecipes[0];
        }
        else
        {
            int activeRecipeIndex = unlockedRecipes.IndexOf(activeRecipe);
            activeRecipeIndex += dir;
            // The index wraps around: with three recipes, index 2 plus 1 becomes 0, and index 0
            // minus 1 becomes 2.
            if (activeRecipeIndex < 0) activeRecipeIndex = unlockedRecipes.Count - 1;
            if (activeRecipeIndex > unlockedRecipes.Count - 1) activeRecipeIndex = 0;
            activeRecipe = unlockedRecipes[activeRecipeIndex];
        }
    }

    /// <summary>
    /// Returns a new list with every recipe, whatever its unlocked flag; subclasses may override
    /// it.
    /// </summary>
    public virtual List<Recipe> getUnlockedRecipes()
    {
        List<Recipe> availableRecipes = new List<Recipe>();
        foreach(Recipe recipe in recipes)
        {
            availableRecipes.Add(recipe);
        }
        return availableRecipes;
    }

    public override void activateByLeftClick()
    {
        base.activateByLeftClick();
        displayCraftingUI();
    }

    public virtual void displayCraftingUI()
    {
        
    }

    public virtual void craftActiveRecipe()
    {
        takeNecessaryMaterials();
        produceTheItem();
    }

    public virtual void produceTheItem()
    {
    }

    /// <summary>
    /// Takes the active recipe's counts, by form id, from the Artificer's items. A stack counts its
    /// size; an item used up leaves its slot and inventory and is destroyed.
    /// </summary>
    private void takeNecessaryMaterials()
    {
        foreach (string itemID in activeRecipe.ingredientNeeded.Keys)
        {
            int toTake = activeRecipe.ingredientNeeded[itemID];
            foreach (Item item in MainLoop.a.getAllItems())
            {
                if (toTake <= 0 || item.linkedForm.formId != itemID) continue;
                // Needing 5 stones from a stack of 3 and a stack of 4: the first gives 3 and
                // empties (toTake 2), the second gives 2 and keeps 2. An item that isn't stackable
                // counts as 1 and is emptied.
                int held = item.stackable ? item.stackSize : 1;
                int taken = Math.Min(held, toTake);
                toTake -= taken;
                item.stackSize = held - taken;
                foreach (ItemSlotUI slot in item.insideInventory.slotList)
                {
                    if (slot.i != item) continue;
                    if (item.stackSize == 0)
                    {
                        slot.i = null;
                        slot.clearItemSprite();
                    }
                    slot.updateStackSizeText();
                }
                if (item.stackSize == 0)
                {
                    // An emptied item leaves its inventory's list before its object is destroyed.
                    item.insideInventory.allItems.Remove(item);
                    Destroy(item.gameObject);
                }
            }
        }
    }
}
