/*
 * A storage chest whose nested form spawns it from a prefab and links the form and the object both
 * ways. The form also holds a list of stored forms, which starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class WoodenChest : Storage
{
    private static string prefabPath = "Prefabs/Devices/WailwoodChest";

    public override void linkForm()
    {
        this.linkedForm = new WoodenChestForm();
    }

    public class WoodenChestForm : Form
    {
        public List<Form> storedItems;

        public WoodenChestForm()
        {
            storedItems = new List<Form>();
            this.formId = "wailwoodchest";
            this.type = EntityType.Storage;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath));
            this.linkedObject = o;
            // Links back, so the chest knows its form.
            o.GetComponent<WoodenChest>().linkedForm = this;
            return o;
        }
    }
}
