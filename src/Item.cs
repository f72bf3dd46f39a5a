/*
 * A pickable, stackable world object that lives either in the scene or in the player's inventory.
 * A left click picks it up when the player is within pickUpDistance, or sends the player to fetch
 * it when it is nearly at rest. Non-stackable items take the first empty quick slot, else the
 * first empty inventory slot. Stackable items are poured into matching partial stacks and empty
 * slots, with quick slots tried first. disableItem and enableItem switch the collider and Sprite
 * child between the inventory and world states.
 */
using UnityEngine;

public class Item : Entity {
    public bool pickable = true;
    public float pickUpDistance = 2f;
    public int maxStackSize = 1;
    public int stackSize = 1;

    public bool stackable;
    public string itemType = "GenericItem";
    public Inventory insideInventory;

    public Sprite smallItemSprite;

    public string slotName = string.Empty;

    private bool itemActive = false;
    private bool inInventory = false;
    public GameObject itemGameObject;

    public SpriteRenderer s;

    public ItemSlotUI inSlot;

    public override void addFormToCategory(Form linkedForm, Area activeArea) {
        activeArea.items.Add(linkedForm);
    }

    public override void OnMouseOver() {
        base.OnMouseOver();
    }

    public override void OnMouseExit() {
        base.OnMouseExit();
    }

    public override void OnMouseEnter() {
        base.OnMouseEnter();
    }

    public override void OnMouseDown() {
        if (Input.GetMouseButtonDown(0)) {
            if (isCloseEnoughToPickUp(MainLoop.a)) {
                TryToPickUpObject(MainLoop.a);
            } else {
                // Walking over to the item is triggered only when it moves slower than 0.2 units
                // per second, so a rolling item is ignored.
                if (GetComponent<Rigidbody>().velocity.magnitude < 0.2f) {
                    MainLoop.a.goAndPickUp(this);
                }
            }
        }
    }

    public void TryToPickUpObject(Artificer a) {
        ItemSlotUI s = null;
        if (!stackable) {
            s = a.getQuickSlots().firstEmptySlot();
            if (s != null) {
                s.putItem(this);
                disableItem();
                insideInventory = a.getQuickSlots();
                transform.parent = a.getQuickSlots().transform;
            } else {
                // If neither inventory has an empty slot, the item stays in the world unchanged.
                s = a.getInventory().firstEmptySlot();
                if (s != null) {
                    s.putItem(this);
                    disableItem();
                    insideInventory = a.getInventory();
                    transform.parent = a.getInventory().transform;
                }
            }
        } else {
            // The loop repeats while putStackingItemsInInventory reports leftover items that need
            // another slot.
            while (putStackingItemsInInventory(a.getQuickSlots())) {

            }
            // The main inventory is tried only if items are left and none landed in an empty quick
            // slot; for example, 7 of 10 absorbed by quick-slot stacks leaves a stackSize of 3 for
            // the main inventory.
            if (stackSize != 0 && insideInventory != a.getQuickSlots()) {
                while (putStackingItemsInInventory(a.getInventory())) { //while there is still items left in the stack
                    
                }
            }
        }
    }

    bool putStackingItemsInInventory(Inventory inv) {
        ItemSlotUI targetSlot = inv.firstEmptyOrStackSlot(this);
        if (targetSlot == null) {
            return false;
        } else if (targetSlot.i != null) { //if we found a stack of similar items
            // Example: a target stack of 8 with a maximum of 10 takes a picked-up 2 in full. This
            // object is then destroyed, and false ends the caller's loop.
            if (targetSlot.i.stackSize + stackSize <= targetSlot.i.maxStackSize) { //fill up the stack, items gone
                targetSlot.i.stackSize += stackSize;
                stackSize = 0;
                targetSlot.updateStackSizeText();

                disableItem();
                Destroy(gameObject);
                
                return false;
            } else { //added items into stack, but the situiation is not final
                // Only the free room is moved: with a target of 8 of 10 and 5 picked up, stackSize
                // drops to 3 and the target is full, and true makes the caller look for the next
                // slot.
                stackSize -= (targetSlot.i.maxStackSize - targetSlot.i.stackSize);
                targetSlot.i.stackSize = targetSlot.i.maxStackSize;
                targetSlot.updateStackSizeText();

                if (stackSize > 0) {
                    return true; //repeat the process with the next stack/empty slot
                } else {
                    disableItem();
                    Destroy(gameObject);
                    
                    return false;
                }
            }
        } else { //if received an empty slot
            // An empty slot receives this whole object, remaining stack included, so no further
            // slot is needed.
            targetSlot.putItem(this);
            disableItem();
            insideInventory = inv;
            transform.parent = inv.transform;
            targetSlot.updateStackSizeText();
            return false;//done
        }
    }

    public virtual void disableItem() {
        itemActive = false;
        inInventory = true;
        // Only the collider and the child named Sprite are switched here; the Rigidbody is left as
        // is, while enableItem turns gravity back on.
        GetComponent<BoxCollider>().enabled = false;
        foreach (Transform t in transform) {
            if (t.name == "Sprite") {
                t.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    public virtual void enableItem() {
        itemActive = true;
        inInventory = false;
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<Rigidbody>().useGravity = true;
        foreach (Transform t in transform) {
            if (t.name == "Sprite") {
                t.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    public virtual void activeItemLeftClicked(RaycastHit[] r) {

    }

    bool isCloseEnoughToPickUp(Mob a) {
        // The squared distance is compared with the squared pickUpDistance.
        if ((a.transform.position - transform.position).sqrMagnitude < pickUpDistance * pickUpDistance) {
            return true;
        } else {
            return false;
        }
    }

	public override void Start () {
        base.Start();
        itemGameObject = gameObject;
        // Start needs a child named Sprite with a SpriteRenderer, and that sprite becomes the
        // small inventory sprite when none is assigned.
        s = transform.Find("Sprite").GetComponent<SpriteRenderer>();
        if (smallItemSprite == null) {
            smallItemSprite = s.sprite;
        }
	}
}
