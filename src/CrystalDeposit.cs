/*
 * A crystal deposit whose fragments appear 3 units above it. They get a gentle random velocity: -1
 * to 1 sideways on x and z, and 0 to 2 upward.
 */
using UnityEngine;

public class CrystalDeposit : HarvastableRock
{
	public override void spawnRockFragment()
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(Crystal.prefabPath));
        obj.transform.position = transform.position + new Vector3(0f, 3f, 0);
        Vector3 v = new Vector3(Random.Range(-1f, 1f), Random.value * 2f, Random.Range(-1f, 1f));
        obj.GetComponent<Rigidbody>().velocity = v;
    }
}
