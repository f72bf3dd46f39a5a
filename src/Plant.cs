/*
 * The base for plants that can be researched: Start marks the entity researchable, and a click
 * destroys its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plant : Entity {
    public List<GameObject> plantParts;

    public override void OnMouseDown() {
        base.OnMouseDown();
        // The base click handler runs first, so it still sees the plant before it is destroyed.
        Destroy(gameObject);
    }
    public override void Start() {
        base.Start();
        researchable = true;
        Bounds bounds = transform.Find("Sprite").GetComponent<SpriteRenderer>().bounds;
        Vector3 boundSize = bounds.size * 5f;

        Vector3 min = Vector3.one * 1000;
        Vector3 max = Vector3.one * -1000;
        

        transform.Find("Sprite").GetComponent<SpriteRenderer>().bounds.SetMinMax(max, min);
        transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite.bounds.SetMinMax(max, min);
    }
}
