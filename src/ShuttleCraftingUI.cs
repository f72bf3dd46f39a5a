using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Crafting panel for the shuttle; its children are shown or hidden as a group.
/// </summary>
public class ShuttleCraftingUI : CraftingUI
{
    public CraftingStation shuttle;
    public ItemSlotUI resultSlot;
    public bool activated = false;
    Text recipeText;

    // Start is called before the first frame update
    void Start()
    {
        // The arrows and craft button get a link back here to call cycleRecipe and tryToCraftItem.
        transform.localPosition = UnityHelper.QuarterOfScreen();
        resultSlot = transform.Find("ResultSlot").GetComponent<ItemSlotUI>();
        recipeText = transform.Find("CraftingTitle").GetComponent<Text>();
        transform.Find("ArrowLeft").GetComponent<RecipeCycler>().cUI = this;
        transform.Find("ArrowRight").GetComponent<RecipeCycler>().cUI = this;
        transform.Find("CraftButton").GetComponent<CraftButton>().cUI = this;
    }

    // Update is called once per frame
    void Update()
    {
        // E closes the panel only while it is open, and unlinks the result slot.
        if(Input.GetKeyDown(KeyCode.E) && activated)
        {
            deactivateUI(cs);
            clearInventory();
        }
    }

    public void activateUI(CraftingStation shuttle)
    {
        cs = shuttle;
        // The player inventory is opened together with the panel.
        MainLoop.a.showInventory();
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
        // Text is set first because updateRecipeImages appends to it.
        updateRecipeText();
        updateRecipeImages();
        activated = true;
    }

    internal void generateInventory(ShuttleInventory si)
    {
        // The result slot joins the shuttle inventory until clearInventory removes it.
        resultSlot.inv = si;
        si.slotList.Add(resultSlot);
        si.putItemsInSlots();
    }

    public void clearInventory()
    {
        // Needs a prior generateInventory, or inv is null and this throws.
        resultSlot.inv.slotList.Remove(resultSlot);
        resultSlot.inv = null;
    }

    /// <summary>
    /// Uses the shuttle field, which displayCraftingUI sets before opening.
    /// </summary>
    public override void cycleRecipe(int dir)
    {
        shuttle.cycleRecipe(dir);
        updateRecipeText();
        updateRecipeImages();
    }

    private void updateRecipeImages()
    {
        // Appends "Yes" or "No" after the recipe name, so updateRecipeText must run first each
        // time.
        if (shuttle.activeRecipe.checkIfEnoughIngredients()) recipeText.text += "Yes";
        else recipeText.text += "No";

    }

    private void updateRecipeText()
    {
        recipeText.text = shuttle.activeRecipe.recipeName;
    }

    public void deactivateUI(CraftingStation cs)
    {
        // Assigns the parameter only; the field cs and the shuttle field stay set.
        cs = null;
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
        activated = false;
    }

    public override void tryToCraftItem()
    {
        // Does nothing while the result slot holds an item; crafts only when every ingredient count
        // is met, otherwise shows a message. The title is refreshed after.
        if (resultSlot.i != null) return;
        if (shuttle.activeRecipe.checkIfEnoughIngredients()) shuttle.craftActiveRecipe();
        else MainLoop.showMessage("Not enough resources!");
        updateRecipeText();
        updateRecipeImages();
    }
}
