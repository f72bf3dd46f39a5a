/*
 * A clay rock deposit that throws a clay fragment each time it is chipped through. Its nested form
 * describes the deposit and, when cast, instantiates the prefab and links form and instance both
 * ways, so each can reach the other.
 */
using UnityEngine;

public class ClayDeposit : HarvastableRock
{
    public static string prefabPath = "Prefabs/Rocks/ClayDeposit";
    public class ClayDepositForm : Form
    {
        public ClayDepositForm()
        {
            formId = "clayDeposit";
            type = Form.EntityType.RockDeposit;
        }

        public override GameObject castForm()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<ClayDeposit>().linkedForm = this;

            return go;
        }
    }
    
    public override void spawnRockFragment()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(Clay.prefabPath));
        // The fragment appears 3 units above the deposit.
        obj.transform.position = transform.position + new Vector3(0f, 3f, 0);
        // Random speed from -10 to 10 on x and z and from 0 to 10 upward, so clay scatters widely.
        Vector3 v = new Vector3(Random.Range(-10f, 10f), Random.value * 10f, Random.Range(-10f, 10f));
        obj.GetComponent<Rigidbody>().velocity = v;
    }
    public override void linkForm()
    {
        linkedForm = new ClayDepositForm();
    }
}
