using UnityEngine;

public class TeslaTree : Tree
{
    public static string prefabPath = "Prefabs/Trees/TeslaTree";
    public class TeslaTreeForm : Form
    {
        public TeslaTreeForm()
        {
            formId = "teslaTree";
            type = Form.EntityType.Tree;
        }

        public override GameObject castForm()
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(prefabPath));
            linkedObject = go;
            go.GetComponent<TeslaTree>().linkedForm = this;

            return go;
        }
    }
    public override void spawnWood()
    {
        // A tree placed in the level has a form without an area; it takes the tree's.
        if (linkedForm.a == null) linkedForm.a = activeArea;
        // Random.Range(3, 6) excludes 6 and is drawn once, before the loop.
        int woodCount = Random.Range(3, 6);
        for (int i = 0; i < woodCount;i++)
        {
            WailwoodWood.WailwoodWoodForm f = new WailwoodWood.WailwoodWoodForm();
            // Each wood form sits up to 1 unit from the tree's form on x and z, at a height of
            // 0..2.
            f.x = linkedForm.x + Random.value * 1f; f.z = linkedForm.z + Random.value * 1f; f.y = Random.value * 2;
            // The form is registered in the shared allForms list and given the same a as the
            // tree's form.
            linkedForm.a.allForms.Add(f); f.a = linkedForm.a;
            GameObject g = f.castForm();
            g.GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-5f,5f), Random.value * 1,Random.Range(-5f,5f));
            // The world position is set after casting: one unit above the tree, with a random
            // sideways push.
            g.transform.position = this.gameObject.transform.position + new Vector3(0,1,0);
        }
    }
    public override void linkForm()
    {
        linkedForm = new TeslaTreeForm();
    }

	// Update is called once per frame
	public override void Update ()
    {
        base.Update();
	}
}
