/*
 * Clicking the cauldron while an item is dragged ends the drag, removes that item from its
 * inventory, destroys it and picks a random target colour. Each frame, the Liquid sprite's colour
 * drifts toward that target.
 */
using UnityEngine;

public class AlchemyCauldronUI : MonoBehaviour {
    InterfaceEngine ie;

    public Vector3 targetColor = new Vector3(1, 1, 1);

    public void OnMouseDown() {
        if (MainLoop.a.draggedItem != null) {
            Debug.Log("aa");
            ie.stopDragging();
            ie.draggedItem.insideInventory.allItems.Remove(ie.draggedItem);
            Destroy(ie.draggedItem.gameObject);
            targetColor = new Vector3(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
        }
    }

	public void Start () {
        ie = GameObject.Find("Interface").GetComponent<InterfaceEngine>();
	}
	
	// Update is called once per frame
	public void Update () {
        Color c = GameObject.Find("Liquid").GetComponent<SpriteRenderer>().color;
        Vector3 v = new Vector3(c.r, c.g, c.b);
        // The RGB vector moves at most 0.01 in straight-line distance per frame, so a full
        // white-to-black shift takes about 173 frames.
        v = Vector3.MoveTowards(v, targetColor, 0.01f);
        c = new Color(v.x, v.y, v.z);
        GameObject.Find("Liquid").GetComponent<SpriteRenderer>().color = c;
    }
}
