using UnityEngine;
using UnityEngine.UI;

public class TableScript : MonoBehaviour
{
    /// <summary>
    /// Shared slots for the first and second face-up cards awaiting comparison.
    /// </summary>
    public static GameObject a;
    public static GameObject b;


    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame

    void Update()
    {


    }
}
