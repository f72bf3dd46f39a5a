/*
 * Builds the Artificer's backpack as a grid of sprite slots under the Canvas, with a background
 * behind it, and shows or hides the whole grid. Start reads the canvas scale, loads the slot
 * sprite, builds a 5 by 5 grid and hides it one frame later. E toggles the grid.
 * DisplayInventory(true) only ever shows it, as the cauldron does on click.
 */
using System.Collections;
using UnityEngine;

public class ArtificerInventory : Inventory
{
    Sprite slotSprite;
    Sprite quickSlotSprite;
    public GameObject ArtificerInventoryUI;
    private Canvas canvas;
    /// <summary>
    /// Screen pixels are divided by this to get canvas units, which puts the grid and the
    /// background at the same left offset.
    /// </summary>
    public float canvasScaleFactor;

    /// <summary>
    /// generateInventory needs canvasScaleFactor, so the canvas is read first; the grid is hidden
    /// once its slots are set up.
    /// </summary>
    public override void Start()
    {
        base.Start();
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        canvasScaleFactor = canvas.scaleFactor;
        slotSprite = Resources.Load<Sprite>("Sprites/UI/Inventories/BackpackSlot");
        quickSlotSprite = Resources.Load<Sprite>("Sprites/UI/Inventories/QuickSlot");
        generateInventory(5, 5);
        StartCoroutine(hideAfterSlotsStart());
    }

    /// <summary>
    /// The slots set themselves up in their own Start, which waits while they are hidden, so the
    /// grid is hidden a frame later.
    /// </summary>
    private IEnumerator hideAfterSlotsStart()
    {
        yield return null;
        DisplayInventory(false);
    }

    public override void generateInventory(int xSlots, int ySlots)
    {
        base.generateInventory(xSlots, ySlots);

        float xOffset = 90f;
        float yOffset = 90f;
        // For 5 by 5 on a 1920-wide screen at scale 1, startingX is 180 + 960 = 1140 and startingY
        // is 180. Columns sit at x -1140 to -780 and rows at y -180 to 180, centred on x -960,
        // where the background is placed.
        float startingX = xOffset * (slotXNum - 1) / 2 + Screen.width / (2 * canvasScaleFactor);
        float startingY = yOffset * (slotYNum - 1) / 2;

        GameObject o = new GameObject();
        o.name = "ArtificerInventoryUI";
        o.transform.parent = GameObject.Find("Canvas").transform;
        // Slots are laid out in this half-scale parent's local units, so a step of 90 here is 45
        // canvas units.
        o.transform.localScale = Vector3.one * 0.5f;
        o.transform.localRotation = Quaternion.Euler(0, 0, 0);
        o.transform.localPosition = Vector3.zero;
        ArtificerInventoryUI = o;
        generateInventoryBackground(o);

        int ctr = 0;
        for (int i = 0; i < slotXNum; i++)
        {
            for (int j = 0; j < slotYNum; j++)
            {
                GameObject slot = new GameObject();
                slot.transform.parent = GameObject.Find("ArtificerInventoryUI").transform;
                // Named by column then row, such as Slot21. The slot number counts down each
                // column first, so with 5 rows that slot is number 11.
                slot.name = "Slot" + i.ToString() + j.ToString();
                slot.transform.localScale = Vector3.one;
                slot.AddComponent<SpriteRenderer>().sprite = slotSprite;
                slot.AddComponent<ItemSlotUI>().number = ctr;
                slot.GetComponent<ItemSlotUI>().inv = this;
                // The collider matches the sprite's bounds, so clicks land on the slot's drawn
                // area.
                slot.AddComponent<BoxCollider>().size = slotSprite.bounds.size;
                slotList.Add(slot.GetComponent<ItemSlotUI>());
                slot.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer;
                slot.transform.localRotation = Quaternion.Euler(0, 0, 0);
                slot.transform.localPosition = new Vector3(-startingX + i * xOffset, -startingY + j * yOffset, 0);
                ctr++;

                GameObject itemSprite = new GameObject();
                itemSprite.name = "ItemSprite";
                itemSprite.transform.parent = slot.transform;
                // The item draws one sorting step above the slot, and the background one step
                // below it.
                itemSprite.AddComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer + 1;
                itemSprite.transform.localPosition = Vector3.zero;
                itemSprite.transform.localRotation = Quaternion.Euler(0, 0, 0);
                itemSprite.transform.localScale = Vector3.one;
            }
        }
    }

    private void generateInventoryBackground(GameObject o)
    {
        GameObject backSprite = new GameObject();
        backSprite.name = "BackpackSprite";
        backSprite.transform.SetParent(o.transform);
        UnityHelper.zeroTransform(backSprite.transform);
        backSprite.transform.localScale = new Vector3(1, 1, 1);
        backSprite.transform.localPosition = new Vector3(-Screen.width / (2 * canvasScaleFactor), 0, 0);
        backSprite.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/Inventories/BackpackBg");
        backSprite.GetComponent<SpriteRenderer>().sortingOrder = DisplayLayers.interfaceLayer - 1;
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            DisplayInventory();
        }
    }

    public void DisplayInventory(bool setOnlyActive = false)
    {
        // With false the call toggles the grid; with true it always shows it.
        if (ArtificerInventoryUI.activeSelf && setOnlyActive == false)
        {
            ArtificerInventoryUI.SetActive(false);
        }
        else
        {
            ArtificerInventoryUI.SetActive(true);
        }
    }
}
