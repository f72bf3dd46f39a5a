/*
 * Shows or hides the cauldron and its liquid by switching their sprite renderers and the
 * cauldron's collider, and pressing E hides them. Start must run before either toggle, because it
 * finds the Cauldron child and that child's Liquid child.
 */
using UnityEngine;

public class AlchemyUI : MonoBehaviour {
    GameObject cauldron;
    GameObject liquid;
    
    AlchemyCauldron alchemyCauldron;

    public void Start() {
        cauldron = transform.Find("Cauldron").gameObject;
        liquid = cauldron.transform.Find("Liquid").gameObject;
    }

    public void enableUI() {
        cauldron.GetComponent<SpriteRenderer>().enabled = true;
        liquid.GetComponent<SpriteRenderer>().enabled = true;
        cauldron.GetComponent<BoxCollider>().enabled = true;
    }

    public void disableUI() {
        cauldron.GetComponent<SpriteRenderer>().enabled = false;
        cauldron.GetComponent<BoxCollider>().enabled = false;

        liquid.GetComponent<SpriteRenderer>().enabled = false;
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.E)) {
            disableUI();
        }
    }
}
