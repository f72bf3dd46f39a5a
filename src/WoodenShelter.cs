/*
 * A building whose nested form, with id "woodenShelter" and type Building, spawns the shelter
 * prefab and links the form and the spawned object.
 */
using UnityEngine;

public class WoodenShelter : Building
{
    private static string prefabPath = "Prefabs/Buildings/WoodenShelter";

    public override void linkForm()
    {
        this.linkedForm = new WoodenShelterForm();
    }

    public class WoodenShelterForm : Form
    {
        public WoodenShelterForm()
        {
            this.formId = "woodenShelter";
            this.type = EntityType.Building;
        }

        public override GameObject castForm()
        {
            GameObject o = GameObject.Instantiate(Resources.Load<GameObject>(prefabPath));
            this.linkedObject = o;
            // Links back, so the shelter knows its form.
            o.GetComponent<WoodenShelter>().linkedForm = this;
            return o;
        }
    }
}
