/*
 * A trigger zone. If activated, it plays its particles at Start and, each physics step, sets the
 * Shocked animator trigger on an object named Artificer inside it.
 */
using UnityEngine;

public class ShockTreeField : MonoBehaviour
{
    public bool activated = false;
    // Use this for initialization
    public void Start()
    {
        if (activated)
        {
            this.GetComponent<ParticleSystem>().Play();
        }
    }

    public void OnTriggerStay(Collider collision)
    {
        if ((collision.gameObject).name == "Artificer")
            if (activated)
                collision.gameObject.transform.Find("Sprite").GetComponent<Animator>().SetTrigger("Shocked");
    }
}
