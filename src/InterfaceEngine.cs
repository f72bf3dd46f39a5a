/*
 * Draws the item being dragged under the mouse. setDragObject stores the item and its sprite. Once
 * dragging is set, the first Update shows the stack count and sizes the sprite to a slot, and on
 * every later frame the DraggedItem object follows the cursor. stopDragging clears the sprite and
 * text and re-arms the first-frame setup for the next drag.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceEngine : MonoBehaviour {
    GameObject draggedItemObject;
    Canvas interfaceCanvas;
    public bool dragging;
    
    SpriteRenderer draggedSprite;
    public Text draggedItemText;

    public Item draggedItem;
    public bool firstDraggingFrame = true;
    
    void Start() {
        draggedItemObject = GameObject.Find("DraggedItem");
        foreach (Transform t in GameObject.Find("DraggedItem").transform) {
            if (t.name == "DraggedItemSprite") {
                draggedSprite = t.gameObject.GetComponent<SpriteRenderer>();
            }
            if (t.name == "DraggedStackText") {
                draggedItemText = t.gameObject.GetComponent<Text>();
            }
        }
        interfaceCanvas = GameObject.Find("Canvas").GetComponent<Canvas>();
    }

    void Update() {
        if (dragging) {
            if (firstDraggingFrame) {
                firstDraggingFrame = false;
                draggedItemText.enabled = true;
                resizeSpriteForDragging(draggedSprite);
                setDraggedItemStackText();
                
            }
            float scale = interfaceCanvas.scaleFactor;
            // The mouse position is shifted so the screen centre becomes the origin, then divided
            // by the canvas scale to get canvas-local units; at 1920x1080 with scale 2, a cursor
            // at (1160, 540) gives (100, 0).
            Vector3 pC = (Input.mousePosition - new Vector3(Screen.width / 2f, Screen.height / 2f, 0)) / scale;
            draggedItemObject.transform.localPosition = pC;
        }
    }

    public void setDraggedItemStackText() {
        // A stack of 1 or a non-stackable item shows no number.
        if (draggedItem.stackable) {
            if (draggedItem.stackSize != 1) {
                draggedItemText.text = draggedItem.stackSize.ToString();
            } else {
                draggedItemText.text = string.Empty;
            }
        } else {
            draggedItemText.text = string.Empty;
        }
    }

    void resizeSpriteForDragging(SpriteRenderer s) {
        // Each axis is scaled so the sprite's bounds match one slot; a sprite 0.5 units wide in a
        // 100-unit slot gets an x scale of 200.
        s.transform.localScale = new Vector3(ItemSlotUI.slotSizeX / s.sprite.bounds.size.x, ItemSlotUI.slotSizeY / s.sprite.bounds.size.y, 1);
    }

    public void setDragObject(Item i) {
        draggedSprite.sprite = i.smallItemSprite;
        draggedItem = i;
    }

    internal void stopDragging() {
        firstDraggingFrame = true;
        draggedSprite.sprite = null;
        dragging = false;
        draggedItemText.enabled = false;
    }
}
