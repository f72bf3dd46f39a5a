/*
 * Pans the research view while the background is dragged, adding 0.3 times the mouse movement,
 * reversed, to ResearchUI.displacement.
 */
using UnityEngine;

public class ResearchBackground : MonoBehaviour
{
    ResearchUI r;
    Vector3 lastMousePos = Vector3.negativeInfinity;

    public void OnMouseDrag()
    {
        Vector3 mousePos = Input.mousePosition;
        // negativeInfinity means no drag is in progress, so the first frame only records the
        // position and avoids a jump.
        if (lastMousePos.Equals(Vector3.negativeInfinity)) 
        {
            lastMousePos = mousePos;
            return;
        }
        Vector3 deltaMouse = lastMousePos - mousePos;
        r.displacement += deltaMouse * 0.3f;
        lastMousePos = mousePos;
    }

    public void OnMouseUp()
    {
        lastMousePos = Vector3.negativeInfinity;
    }

	// Use this for initialization
	public void Start ()
    {
        r = GameObject.Find("ResearchUI").GetComponent<ResearchUI>();
	}
}
