using UnityEngine;

public class CameraScript : MonoBehaviour {
    /// <summary>
    /// Culling runs with a 120 degree field of view and rendering with 93.4. Objects just outside
    /// the view are therefore kept from being culled.
    /// </summary>
    public void OnPreRender() {
        GetComponent<Camera>().fieldOfView = 93.4f;
    }

    public void OnPreCull() {
        GetComponent<Camera>().fieldOfView = 120;
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
