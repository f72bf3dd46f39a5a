using UnityEngine;

/// <summary>
/// No behaviour yet; its Start and Update are empty.
/// </summary>
public class Sand : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
