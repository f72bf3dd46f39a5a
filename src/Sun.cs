using UnityEngine;

public class Sun : MonoBehaviour {
	public bool startDawn;
	Vector3 end;
	// Use this for initialization
	void Start () {
		// The target is fixed once at start: eight units above the starting position.
		end = transform.position + new Vector3 (0, 8, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (startDawn) {
			// At 0.013 units per frame, the eight-unit rise takes about 615 frames.
			transform.position = Vector3.MoveTowards (transform.position, end, .013f);
			GameObject.Find ("Directional").GetComponent<Light> ().intensity += 0.001f;
		}
	}
}
