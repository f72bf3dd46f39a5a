/*
 * Runs one inventory slot on screen: while the cursor is over it, a left press picks up the slot's
 * whole item, or, with an item in hand, drops it into an empty slot, merges it into a matching
 * stack or swaps the two. A right press picks up half a stack or drops items one at a time. The
 * item in hand is the shared MainLoop.a.draggedItem, shown by the InterfaceEngine in ie, and each
 * change is reported to inv through one of its changeInventoryState methods. Start must run before
 * any click, since it finds ie, the item sprite and the stack text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotUI : MonoBehaviour {

    /// <summary>
    /// When true, the left-click paths that would place, stack or swap an item here show a message
    /// instead.
    /// </summary>
    public bool onlyTakeable = false;
    /// <summary>
    /// Shared by all slots: each slot's Start overwrites both with its own sprite size, so they
    /// hold the last size set.
    /// </summary>
    public static float slotSizeX = 0;
    public static float slotSizeY;
    public int number;
    public Vector2 slotSpriteSize;
    public Item i;
    public Inventory inv;
    public SpriteRenderer itemSprite;
    public InterfaceEngine ie;
    public Text stackText;

    public void OnMouseUp()
    {

    }

    /// <summary>
    /// Runs every frame the cursor is over the collider; both handlers test GetKeyDown, so a press
    /// acts only in the frame it happens.
    /// </summary>
    public void OnMouseOver()
    {
        handleLeftClick();
        handleRightClick();
    }

    public void OnMouseExit()
    {
        
    }

    public void OnMouseEnter()
    {
        
    }

    public void OnMouseDrag()
    {
        
    }

    public void OnMouseDown()
    {
        
    }

    /// <summary>
    /// With an empty hand, a right press takes half the stack. With an item in hand, it drops one
    /// item into an empty slot, or adds one to a stack of the same itemType, and it does nothing
    /// when the slot holds a different or full stack.
    /// </summary>
    public virtual void handleRightClick()
    {
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            if(MainLoop.a.draggedItem == null)
            {
                // The inventory is told after the split, once this slot holds what is left.
                Item taken = this.i;
                startDraggingHalfOfItemStack();
                inv.changeInventoryStateOnHalfStackRemove(this, taken);
            } else
            {
                //Slot is empty and you have draggedItem
                if(i == null)
                {
                    //Item in drag is not stackable, put it here
                    if (!MainLoop.a.draggedItem.stackable)
                    {
                        inv.changeInventoryStateOnPut(this, MainLoop.a.draggedItem);
                        putItem(MainLoop.a.draggedItem);
                        disableItemDragging();
                    } else
                    {

                        //Item in drag is stackable, put the first item here. 
                        inv.changeInventoryStateOnPutOneItem(this, MainLoop.a.draggedItem);
                        putOneItemIntoSlot(MainLoop.a.draggedItem);
                    }

                } else
                {
                    //If both items are stackable and the same type

                    if(i.itemType == MainLoop.a.draggedItem.itemType && i.stackable && 
                        MainLoop.a.draggedItem.stackable && i.stackSize < i.maxStackSize)
                    {
                        // Moves one item from hand to slot: a hand of 3 and a slot of 4 with max
                        // 10 become 2 and 5, and repeated presses stop once the slot is full or
                        // the hand is empty.
                        MainLoop.a.draggedItem.stackSize--;
                        i.stackSize++;
                        ie.setDraggedItemStackText();
                        updateStackSizeText();
                        

                        // When the dragged stack runs out, it leaves its inventory's list, its object
                        // is destroyed and dragging ends so no empty stack stays in hand.
                        if(MainLoop.a.draggedItem.stackSize < 1)
                        {
                            MainLoop.a.draggedItem.insideInventory.allItems.Remove(MainLoop.a.draggedItem);
                            Destroy(MainLoop.a.draggedItem.gameObject);
                            MainLoop.a.draggedItem = null;
                            ie.stopDragging();
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// A single dragged item is placed itself and the hand is emptied. A larger stack is cloned
    /// instead: dragging 4 leaves a copy of 1 here and 3 in hand, and dragging continues.
    /// </summary>
    public virtual void putOneItemIntoSlot(Item i)
    {
        if(i.stackSize == 1) // You are dragging the last item, put it here. 
        {
            putItem(i);
            disableItemDragging();
        }else // Split the stack that you are dragging, put the other one here
        {
            Item copy = copyItem(i);
            copy.stackSize = 1;
            i.stackSize -= 1;
            ie.setDraggedItemStackText();

            putItem(copy);
        }
    }

    /// <summary>
    /// With an empty hand, a left press picks up the whole item. With an item in hand, it fills an
    /// empty slot, merges into a stack of the same formId when both are stackable, or else swaps
    /// the two.
    /// </summary>
    public virtual void handleLeftClick()
    {
        if(Input.GetKeyDown(KeyCode.Mouse0))
        {
            if(MainLoop.a.draggedItem == null)
            {
                startDraggingItem();
                // The inventory is told once the slot is empty.
                if (MainLoop.a.draggedItem != null)
                {
                    inv.changeInventoryStateOnDrag(this, MainLoop.a.draggedItem);
                }

            } else
            {
                if (i == null)
                {
                    if (!onlyTakeable)
                    {
                        putItem(MainLoop.a.draggedItem);
                        inv.changeInventoryStateOnPut(this, MainLoop.a.draggedItem);
                        disableItemDragging();
                    } else
                    {
                        MainLoop.showMessage("You can only take from this slot!");
                    }
                    
                
                } else
                {
                    // Matching here uses linkedForm.formId, while a right press compares itemType.
                    if(i.linkedForm.formId == MainLoop.a.draggedItem.linkedForm.formId && i.stackable && MainLoop.a.draggedItem.stackable  )
                    {
      
                        if (!onlyTakeable)
                        {
   
                            inv.changeInventoryStateOnStack(this, i, MainLoop.a.draggedItem);
                            stackItem(i, MainLoop.a.draggedItem);
                        } else
                        {
                            MainLoop.showMessage("You can only take from this slot!");
                        }
                        
                    }
                    else
                    {
                        if(!onlyTakeable)
                        {
                            // The dragged item is saved first because initiateItemDragging
                            // replaces MainLoop.a.draggedItem with this slot's item; putItem then
                            // places the saved item here, so hand and slot trade places.
                            Item swapItem = MainLoop.a.draggedItem;
                            inv.changeInventoryStateOnSwap(this, i, swapItem);
                            initiateItemDragging(i);
                            putItem(swapItem);
                            updateItemSprite(swapItem);
                            ie.setDraggedItemStackText();
                        } else
                        {
                            MainLoop.showMessage("You can only take from this slot!");
                        }
                    }
                }
            }            
        }
    }

    /// <summary>
    /// Start dragging half the item stack, or entire stack if you have less than 2 items. 
    /// </summary>
    private void startDraggingHalfOfItemStack()
    {
        if (i != null)
        {
            if (i.stackable && i.stackSize > 1)
            {
                // Integer division leaves the odd item in the slot: a stack of 5 sends 2 to the
                // hand and keeps 3, and a stack of 2 splits into 1 and 1.
                int toTake = i.stackSize / 2;
                int toLeave = i.stackSize - toTake;
                i.stackSize = toLeave;
                Item toDrag = copyItem(i);
                toDrag.stackSize = toTake;
                updateStackSizeText();
                initiateItemDragging(toDrag);
            } else
            {
                startDraggingItem();
            }
        }
    }

    /// <summary>
    /// Clones the item's whole GameObject with Instantiate; callers then set the clone's stackSize.
    /// </summary>
    public Item copyItem(Item i)
    {
        GameObject go = Instantiate(i.gameObject);
        return go.GetComponent<Item>();

    }

    /// <summary>
    /// Puts the slot's item in hand and empties the slot; on an empty slot nothing changes and
    /// draggedItem stays null.
    /// </summary>
    private void startDraggingItem()
    {
        if (i != null)
        {
            initiateItemDragging(i);
            i = null;
            clearItemSprite();
            updateStackSizeText();
        }
    }

    /// <summary>
    /// Fills the slot up to maxStackSize. With max 10, a slot of 7 and a hand of 5, the slot
    /// becomes 10 and 2 stay in hand; with a hand of 2, the slot becomes 9 and the dragged item
    /// leaves its inventory list and is destroyed. A full slot changes nothing.
    /// </summary>
    private void stackItem(Item i, Item draggedItem)
    {
        if(i.stackSize < i.maxStackSize)
        {
            int spaceLeft = i.maxStackSize - i.stackSize;
            if (draggedItem.stackSize <= spaceLeft)
            {
                i.stackSize += draggedItem.stackSize;
                draggedItem.insideInventory.allItems.Remove(draggedItem);
                Destroy(draggedItem.gameObject);
                ie.stopDragging();
                updateStackSizeText();
            } else
            {
                i.stackSize += spaceLeft;
                draggedItem.stackSize -= spaceLeft;
                ie.setDraggedItemStackText();
                updateStackSizeText();
                
            }
        } else
        {
            return;
        }

        

    }

    /// <summary>
    /// Ends dragging completely by clearing the global dragged item, the interface flag and its
    /// drag display.
    /// </summary>
    private void disableItemDragging()
    {
        MainLoop.a.draggedItem = null;
        ie.dragging = false;
        ie.stopDragging();
    }

    public void clearItemSprite()
    {
        itemSprite.sprite = null;
    }

    /// <summary>
    /// Makes the given item the one in hand and has the interface show it, without touching this
    /// slot's contents.
    /// </summary>
    private void initiateItemDragging(Item i)
    {
        MainLoop.a.draggedItem = i;
        ie.dragging = true;
        ie.setDragObject(i);
    }

    /// <summary>
    /// A stack of 7 shows 7; only a count of exactly 1 is hidden for stackable items.
    /// </summary>
    internal void updateStackSizeText()
    {
        // Shows no count for a single item or a non-stackable one.
        if (i!=null)
        {
            if (i.stackable) {
                if (i.stackSize != 1)
                {
                    stackText.text = i.stackSize.ToString();
                }
                else
                {
                    stackText.text = string.Empty;
                }
            } else {
                stackText.text = string.Empty;
            }

        } else
        {
            stackText.text = string.Empty;
        }
    }

    

    // Use this for initialization
    void Start () {
        // Needs an object named Interface with an InterfaceEngine, and a SpriteRenderer with a
        // sprite on this slot.
        ie = GameObject.Find("Interface").GetComponent<InterfaceEngine>();
        slotSpriteSize = GetComponent<SpriteRenderer>().sprite.bounds.size;
        slotSizeX = slotSpriteSize.x;
        slotSizeY = slotSpriteSize.y;

        //setup canvas for text, needs to display over UI elements.
        gameObject.AddComponent<Canvas>();
        // A canvas with its own sorting order lets the stack count draw above the other interface
        // layers.
        gameObject.GetComponent<Canvas>().overrideSorting = true;
        gameObject.GetComponent<Canvas>().sortingOrder = DisplayLayers.interfaceLayer + 10;

        // An existing Text component is reused, so a second one is never added.
        if(GetComponent<Text>() != null)
        {
            stackText = gameObject.GetComponent<Text>();
        } else
        {
            stackText = gameObject.AddComponent<Text>();
        }

        stackText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
        stackText.color = Color.black;
        stackText.alignment = TextAnchor.LowerRight;
        stackText.fontSize = 18;
        stackText.text = string.Empty;
        
        // The item icon is the child named ItemSprite.
        foreach(Transform child in transform)
        {
            if(child.name == "ItemSprite")
            {
                itemSprite = child.GetComponent<SpriteRenderer>();
            }
        }
    }

    

    internal bool isEmpty()
    {
        if(i == null)
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Also records the item as this slot's content. The icon is scaled to fill the slot, so a 1 by
    /// 1 slot and a 0.5 by 0.25 sprite give a scale of 2 by 4.
    /// </summary>
    public void updateItemSprite(Item item)
    {
        i = item;
        
        itemSprite.sprite = item.smallItemSprite;
        itemSprite.transform.localScale = new Vector3(slotSpriteSize.x / item.smallItemSprite.bounds.size.x, slotSpriteSize.y / item.smallItemSprite.bounds.size.y,1);
    }

    /// <summary>
    /// Moves an item into this slot, moving it between inventories only when it came from a
    /// different one or is not listed yet (a half-stack copy); the item always records its slot.
    /// </summary>
    internal void putItem(Item item)
    {
        item.inSlot = this;
        item.slotName = name;
        if(item.insideInventory != inv || !inv.allItems.Contains(item))
        {
            if(item.insideInventory != null)
            {
                item.insideInventory.allItems.Remove(item);
            }
            // Inside an inventory, the item's body stops falling, its world sprite is hidden and
            // it is parented under the inventory object; this needs a Rigidbody and a child named
            // Sprite.
            item.gameObject.GetComponent<Rigidbody>().useGravity = false;
            item.transform.Find("Sprite").GetComponent<SpriteRenderer>().enabled = false;
            item.insideInventory = inv;
            item.gameObject.transform.SetParent(inv.transform);

  
            inv.allItems.Add(item);
        }


        i = item;
        updateItemSprite(item);
        updateStackSizeText();
        inv.changeInventoryState();
    }

    // Update is called once per frame
    void Update () {
        
    }
}
