/*
 * A recipe needing one WailwoodBranch and one Stone, keyed by form id, that spawns the StoneAxe
 * prefab as its product.
 */
using UnityEngine;

public class WoodenAxeRecipe : Recipe
{
    public WoodenAxeRecipe():base()
    {
        // Forms are created only to read their ids.
        WailwoodBranch.WailwoodBranchForm wb = new WailwoodBranch.WailwoodBranchForm();
        Stone.StoneForm s = new Stone.StoneForm();
        
        ingredientNeeded.Add(wb.formId, 1);
        ingredientNeeded.Add(s.formId, 1);
        recipeName = "Improvised Axe";
    }

    public override GameObject getResultObject()
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(StoneAxe.prefabPath));
    }
}
