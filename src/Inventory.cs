/*
 * Base inventory that tracks its slots and the items it holds, and answers where an item can go.
 * firstEmptyOrStackSlot prefers a slot already holding the same item type with room left, then
 * falls back to the first empty slot, or null. The per-action change hooks all forward to
 * changeInventoryState, which does nothing here, so a subclass can react to any slot change in one
 * place.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour {
    public int slotXNum;
    public int slotYNum;

    public List<ItemSlotUI> slotList;
    public List<Item> allItems;

    public virtual void Start() {
        // Start replaces both lists, so anything added before Start runs is lost.
        slotList = new List<ItemSlotUI>();
        allItems = new List<Item>();
    }

    void Update() {

    }

    /// <summary>
    /// Returns false as soon as any slot reports isEmpty.
    /// </summary>
    public virtual bool isFull() {
        // An inventory with no slots counts as full, since the loop never runs.
        foreach (var s in slotList) {
            if (s.isEmpty()) {
                return false;
            }
        }
        return true;
    }

    public virtual void putItemsInSlots() {
        foreach (var i in allItems) {
            foreach (var s in slotList) {
                // Slots are matched to items by the GameObject name stored in slotName; if two
                // items share a name, the later one in allItems wins.
                if (i.slotName == s.name) {
                    s.i = i;
                }
            }
        }
    }

    public virtual ItemSlotUI firstEmptyOrStackSlot(Item i) {
        ItemSlotUI s = hasItemType(i);
        if (s != null) {
            return s;
        }
        return firstEmptySlot();
    }

    ItemSlotUI hasItemType(Item i) {
        foreach (var s in slotList) {
            if (s.i != null) {
                // Only the first partial stack in slot order is returned, and a full stack of the
                // same type is passed over.
                if (s.i.itemType == i.itemType && s.i.stackSize < s.i.maxStackSize) {//if another same item is in inventory
                    return s;
                }
            }
        }
        return null;
    }

    public virtual void changeInventoryState() {

    }

    public virtual void changeInventoryStateOnHalfStackRemove(ItemSlotUI itemSlotUI, Item i) {
        changeInventoryState();
    }

    public virtual ItemSlotUI firstEmptySlot() {
        foreach (var s in slotList) {
            if (s.isEmpty()) {
                return s;
            }
        }
        return null;
    }

    public virtual void generateInventory(int xSlots, int ySlots) {
        slotXNum = xSlots;
        slotYNum = ySlots;
    }

    public virtual void changeInventoryStateOnPutOneItem(ItemSlotUI itemSlotUI, Item draggedItem) {
        changeInventoryState();
    }

    public virtual void changeInventoryStateOnPut(ItemSlotUI itemSlotUI, Item draggedItem) {
        changeInventoryState();
    }

    public virtual void changeInventoryStateOnDrag(ItemSlotUI itemSlotUI, Item i) {
        changeInventoryState();
    }

    public virtual void changeInventoryStateOnStack(ItemSlotUI itemSlotUI, Item i, Item draggedItem) {
        changeInventoryState();
    }

    public virtual void changeInventoryStateOnSwap(ItemSlotUI itemSlotUI, Item i, Item h) {
        changeInventoryState();
    }
}
