/*
 * A recipe has a name, an optional research requirement and needed counts keyed by form id.
 * checkRequirements sets unlocked from the research engine. getAvailableIngredients totals
 * matching items among the Artificer's items, and checkIfEnoughIngredients compares those totals
 * with the needed counts. Subclasses fill the counts in their constructors and override
 * getResultObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class Recipe
{
    public string recipeName = string.Empty;
    public string researchRequirement = string.Empty;
    public Dictionary<string, int> ingredientNeeded;
    public bool unlocked;

    public Recipe()
    {
        ingredientNeeded = new Dictionary<string, int>();
    }

    public virtual void checkRequirements()
    {
        // A requirement with no entry in the research dictionary leaves unlocked unchanged.
        if(researchRequirement != string.Empty)
        {
            if(MainLoop.researchEngine.researchDict.ContainsKey(researchRequirement))
            {
                if (MainLoop.researchEngine.researchDict[researchRequirement].complete == true) unlocked = true;
                else unlocked = false;
            }
        }
        else { unlocked = true; }

        
    }

    public virtual Dictionary<string, int> getAvailableIngredients()
    {
        Dictionary<string, int> availableIngredients = new Dictionary<string, int>();
        List<Item> availableItems = MainLoop.a.getAllItems();
        foreach (string recipeIngredientID in ingredientNeeded.Keys)
        {
            // Each needed id starts at 0, so checkIfEnoughIngredients never looks up a missing
            // key.
            availableIngredients.Add(recipeIngredientID, 0);
            foreach (Item availableItem in availableItems)
            {
                if (availableItem.linkedForm.formId == recipeIngredientID)
                {
                    // A stack adds its size and any other item adds 1, so a stack of 4 stones and
                    // one unstacked stone total 5.
                    if (availableItem.stackable) availableIngredients[recipeIngredientID] += availableItem.stackSize;
                    else availableIngredients[recipeIngredientID] += 1;
                }
            }
        }

        return availableIngredients;
    }
    public virtual bool checkIfEnoughIngredients()
    {
        Dictionary<string, int> availableIngredients = getAvailableIngredients();

        //compare recipe dictionary with resulting one and return true only if all the recipe ones appear in the result dictionary  
        foreach (string recipeIngredientID in ingredientNeeded.Keys)
        {
            if (availableIngredients[recipeIngredientID] < ingredientNeeded[recipeIngredientID]) return false;
        }

        return true;
    }

    public virtual void craftRecipeByHero()
    {
        if (checkIfEnoughIngredients())
        {
            foreach (string itemID in ingredientNeeded.Keys)
            {
                float amountNeeded = ingredientNeeded[itemID];
            }
        }
    }

    /// <summary>
    /// The base returns null. Subclasses return the spawned product, which Shuttle.produceTheItem
    /// expects to carry an Item component.
    /// </summary>
    public virtual GameObject getResultObject()
    {
        return null;
    }
}
