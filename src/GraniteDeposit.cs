/*
 * A granite deposit that throws stone fragments when chipped through. Its nested form describes
 * the deposit for a type and id, and castForm instantiates the prefab and points the instance's
 * GraniteDeposit back at the form, so form and object reference each other.
 */
using UnityEngine;

public class GraniteDeposit : HarvastableRock
{
    public static string prefabPath = "Prefabs/Rocks/GraniteDeposit";
    public class GraniteDepositForm : Form
    {
        public GraniteDepositForm()
        {
            formId = "graniteDeposit";
            type = Form.EntityType.RockDeposit;
        }

        public override GameObject castForm()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            // The form keeps the created instance as its linked object.
            linkedObject = go;
            go.GetComponent<GraniteDeposit>().linkedForm = this;

            return go;
        }
    }

    public override void linkForm()
    {
        linkedForm = new GraniteDepositForm();
    }
    
	public override void spawnRockFragment()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(Stone.prefabPath));
        obj.transform.position = transform.position + new Vector3(0,3,0);
        // Scatters the stone from -10 to 10 on x and z and from 0 to 10 upward.
        Vector3 v = new Vector3(Random.Range(-10f, 10f), Random.value * 10f, Random.Range(-10f, 10f));
        obj.GetComponent<Rigidbody>().velocity = v;
    }
}
