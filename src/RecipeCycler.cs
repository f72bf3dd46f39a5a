/*
 * Clicking this object with the left button steps the crafting UI's recipe selection by dir.
 */
using UnityEngine;

public class RecipeCycler : MonoBehaviour {

	public CraftingUI cUI;
	
	public int dir = 1;

	public virtual void OnMouseDown() {
		if(Input.GetMouseButton(0)) {
			cUI.cycleRecipe(dir);
		}
	}
}
