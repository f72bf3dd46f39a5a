/*
 * Builds a one-row bar of quick slots from a prefab near the bottom of the Canvas. It tracks the
 * selected slot and keeps MainLoop's active item and the hand sprite in step with it. Start must
 * build the bar before choosing slot 0 and placing the highlight, because both look up objects the
 * build creates. Each frame, number keys and the scroll wheel change the selection, and a left
 * click passes every raycast hit to the selected slot's item.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuickSlots : Inventory
{
    Sprite slotSprite;
    Sprite quickSlotSprite;
    private Canvas canvas;
    private GameObject QuickSlotsUI;
    private GameObject activeSlotUI;
    private SpriteRenderer itemInHand;

    public bool visibleUI = true;
    public int slotAmount = 10;
    public float canvasScaleFactor;
    /// <summary>
    /// Static, so the selected slot is shared by every QuickSlots instance.
    /// </summary>
    public static ItemSlotUI activeSlot = null;
    private int activeSlotNumber = 0;
    private List<KeyCode> keyCodes;

    public override void Start()
    {
        base.Start();
        initiateNumericalKeycodes();
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        canvasScaleFactor = canvas.scaleFactor;
        itemInHand = GameObject.Find("ItemInHand").GetComponent<SpriteRenderer>();
        generateInventory(slotAmount, 1);
        setInitialActiveSlot();
        generateActiveSlotUI();
    }

    private void initiateNumericalKeycodes()
    {
        keyCodes = new List<KeyCode>();

        // Alpha0 to Alpha9 are consecutive enum values, giving ten keys.
        for (int i = (int)KeyCode.Alpha0; i <= (int)KeyCode.Alpha9; i++)
        {
            keyCodes.Add((KeyCode)i);
        }
    }

    private void setInitialActiveSlot()
    {
        activeSlot = QuickSlotsUI.transform.Find("QuickSlot0").GetComponent<ItemSlotUI>();
    }

    private void generateActiveSlotUI()
    {
        activeSlotUI = new GameObject();
        activeSlotUI.transform.SetParent(QuickSlotsUI.transform);
        activeSlotUI.name = "Test";
        activeSlotUI.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/Inventories/ActiveQuickSlot");
        UnityHelper.zeroTransform(activeSlotUI.transform);
        activeSlotUI.transform.localScale = Vector3.one * 1.3f;
        // The fixed order 5000 puts the highlight above any sprite with a lower sorting order.
        activeSlotUI.GetComponent<SpriteRenderer>().sortingOrder = 5000;
        // Copied in world space, so the highlight sits on the slot despite the parent's half
        // scale.
        activeSlotUI.transform.position = activeSlot.transform.position;
        if(!visibleUI) activeSlotUI.GetComponent<SpriteRenderer>().enabled = false;
    }

    public override void generateInventory(int xSlots, int ySlots)
    {
        base.generateInventory(xSlots, ySlots);

        GameObject quickSlotsParent = new GameObject();
        quickSlotsParent.name = "QuickSlotsUI";
        quickSlotsParent.transform.parent = GameObject.Find("Canvas").transform;
        quickSlotsParent.transform.localScale = Vector3.one * 0.5f;
        quickSlotsParent.transform.localRotation = Quaternion.Euler(0, 0, 0);
        quickSlotsParent.transform.localPosition = Vector3.zero;
        QuickSlotsUI = quickSlotsParent;

        float xOffset = 90f;
        float yOffset = 90f;
        // With 10 slots startingX is 405, so slots run from x -405 to 405. On a 1080-high screen
        // at scale 1, startingY is 990, which puts the row at y -990 in the half-scale parent, 495
        // canvas units below its centre.
        float startingX = xOffset * (slotXNum - 1) / 2;
        float startingY = ((Screen.height) / (canvasScaleFactor) - yOffset);

        int ctr = 0;
        for (int i = 0; i < slotXNum; i++)
        {
            for (int j = 0; j < slotYNum; j++)
            {
                GameObject quickSlot = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/QuickSlot"));
                quickSlot.transform.SetParent(QuickSlotsUI.transform);
                // setInitialActiveSlot and setActiveSlot find slots by this exact name.
                quickSlot.name = "QuickSlot" + ctr.ToString();
                quickSlot.transform.localScale = Vector3.one;
                quickSlot.layer = LayerMask.NameToLayer("UI");
                quickSlot.GetComponent<ItemSlotUI>().number = ctr;
                quickSlot.GetComponent<ItemSlotUI>().inv = this;
                // With visibleUI off, the slots still exist and keep their colliders; only their
                // sprites are hidden.
                if(!visibleUI)
                {
                    quickSlot.GetComponent<SpriteRenderer>().enabled = false;
                    quickSlot.transform.Find("ItemSprite").GetComponent<SpriteRenderer>().enabled = false;
                }
                quickSlot.GetComponent<BoxCollider>().size = quickSlot.GetComponent<SpriteRenderer>().sprite.bounds.size;
                quickSlot.transform.localRotation = Quaternion.Euler(0, 0, 0);
                quickSlot.transform.localPosition = new Vector3(-startingX + i * xOffset, -startingY + j * yOffset, 0);
                ctr++;
                slotList.Add(quickSlot.GetComponent<ItemSlotUI>());
            }
        }
    }

    public override void changeInventoryState()
    {
        // Re-reads the selected slot, so the active item and the hand sprite follow its current
        // contents.
        setActiveQuickItem();
    }

    private void setActiveQuickItem()
    {
        // An empty selected slot empties the hand.
        MainLoop.a.activeItem = activeSlot.i;
        setHeldItemSprite();
    }

    private void setHeldItemSprite()
    {
        if(MainLoop.a.activeItem != null)
        {
            // The hand shows the sprite of the item's child named Sprite.
            itemInHand.sprite = MainLoop.a.activeItem.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite;
        }
        else itemInHand.sprite = null;
    }

    private void Update()
    {
        processKeyInputs();
        processMouseWheelInput();
        processClickWithActiveItem();
    }

    public void processClickWithActiveItem()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            RaycastHit[] hits;
            // Hits are gathered up to 100 units along the mouse ray, even when the selected slot
            // is empty.
            hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 100f);

            if (activeSlot.i != null)
            {
                activeSlot.i.activeItemLeftClicked(hits);
            }
        }
    }

    private void processMouseWheelInput()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0f)
        {
            // Sign turns any scroll amount into one step. From slot 9 of 10 a positive step wraps
            // to 0, and from 0 a negative step wraps to 9.
            int i = activeSlotNumber + (int)Mathf.Sign(Input.GetAxis("Mouse ScrollWheel"));
            if (i < 0) i = slotAmount - 1;
            if (i >= slotAmount) i = 0;
            setActiveSlot(i);
        }
    }

    private void processKeyInputs()
    {
        if (Input.anyKeyDown)
        {
            foreach (KeyCode key in keyCodes)
            {
                if (Input.GetKeyDown(key))
                {
                    // Keys follow the keyboard row: Alpha1 selects slot 0, Alpha9 slot 8, and
                    // Alpha0 slot 9.
                    int result = key - KeyCode.Alpha0;
                    if (result == 0) result = 9;
                    else result -= 1;
                    setActiveSlot(result);
                }
            }
        }
    }

    private void setActiveSlot(int i)
    {
        if (i >= slotAmount) i = slotAmount - 1; //in case we resized the amount of possible slots and e.g. switched selection from the 3rd to 9th and we only have 5 slots available
        QuickSlots.activeSlot = QuickSlotsUI.transform.Find("QuickSlot" + i).GetComponent<ItemSlotUI>();
        // Selecting also sets MainLoop's active item and the hand sprite, then moves the highlight
        // and stores the index for wheel steps.
        MainLoop.a.activeItem = QuickSlots.activeSlot.i;
        setHeldItemSprite();
        moveActiveSlot(QuickSlots.activeSlot);
        activeSlotNumber = i;
    }

    private void moveActiveSlot(ItemSlotUI activeSlot)
    {
        activeSlotUI.transform.position = activeSlot.transform.position;
    }

    public void DisplayInventory(bool setOnlyActive = false)
    {
        // Same rule as the backpack: false toggles the bar and true always shows it.
        if (QuickSlotsUI.activeSelf && setOnlyActive == false)
        {
            QuickSlotsUI.SetActive(false);
        }
        else
        {
            QuickSlotsUI.SetActive(true);
        }
    }
}
