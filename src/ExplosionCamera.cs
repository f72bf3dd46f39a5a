using UnityEngine;

public class ExplosionCamera : MonoBehaviour {
	Vector3 position;
	// Use this for initialization
	void Start () {
		position = new Vector3 (-0.25f, 0.58f, -19.5f);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves at most 0.4 units per frame and stops exactly on the target.
		transform.position = Vector3.MoveTowards (transform.position, position, 0.4f);
	}
}
