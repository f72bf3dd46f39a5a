/*
 * A research desk whose nested form spawns it from a prefab under the id "wailwooddesk". The form
 * and the spawned object are linked to each other.
 */
using UnityEngine;

public class SimpleDesk : ResearchStation
{
    public static string prefabPath = "Prefabs/Devices/SimpleDesk";

    public override void linkForm()
    {
        this.linkedForm = new SimpleDeskForm();
    }

    public class SimpleDeskForm : Form
    {
        public SimpleDeskForm()
        {
            this.formId = "wailwooddesk";
            this.type = EntityType.Device;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath));
            this.linkedObject = o;
            // Links back, so the desk knows its form.
            o.GetComponent<SimpleDesk>().linkedForm = this;
            return o;
        }
    }
}
