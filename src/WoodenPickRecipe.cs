/*
 * A recipe needing three WailwoodBranch and five Stone, keyed by form id, that spawns the
 * StonePickaxe prefab.
 */
using UnityEngine;

public class WoodenPickRecipe : Recipe
{
    public WoodenPickRecipe():base()
    {
        // Forms are created only to read their ids.
        WailwoodBranch.WailwoodBranchForm wb = new WailwoodBranch.WailwoodBranchForm();
        Stone.StoneForm s = new Stone.StoneForm();

        ingredientNeeded.Add(wb.formId, 3);
        ingredientNeeded.Add(s.formId, 5);
        recipeName = "Improvised Pick";
    }
    public override GameObject getResultObject()
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(StonePickaxe.prefabPath));
    }
}
