using UnityEngine;

/// <summary>
/// Placeholder script with no behaviour.
/// </summary>
public class Mushcane : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
