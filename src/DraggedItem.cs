using UnityEngine;

public class DraggedItem : MonoBehaviour {
    InterfaceEngine ie;

	void Start () {
        ie = GameObject.Find("Interface").GetComponent<InterfaceEngine>();
	}
	
	void Update () {
        RaycastHit rh;
	    // The first dragging frame is skipped, so the click that started the drag does not drop
	    // the item at once.
	    if (ie.dragging && !ie.firstDraggingFrame) {
            if (Input.GetKeyDown(KeyCode.Mouse0)) {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out rh, 100)) {
                    // Items are only dropped when the click hits the object named "Ground" within
                    // 100 units.
                    if (rh.collider.gameObject.name == "Ground") {
                        dropDraggedItem();
                    }
                }
            }
        }
	}

    /// <summary>
    /// Every inventory and slot link is cut before the item is re-enabled in the world; the slot is
    /// emptied only while it still holds this item. The item lands 2 units up and 1 unit toward
    /// the camera from the player.
    /// </summary>
    void dropDraggedItem() {
        Item i = MainLoop.a.draggedItem;
        ie.stopDragging();
        i.insideInventory.allItems.Remove(i);
        if (i.inSlot.i == i) i.inSlot.i = null;
        i.inSlot = null;
        i.slotName = string.Empty;

        i.transform.parent = null;
        i.transform.position = MainLoop.a.transform.position + new Vector3(0, 2, -1);
        i.enableItem();
        i.insideInventory = null;
        MainLoop.a.draggedItem = null;
    }
}
