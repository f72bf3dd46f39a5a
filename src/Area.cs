using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Map cell of fixed 100 by 100 size that holds forms and spawns them when activated.
/// </summary>
public class Area {
    public Biome b;
    public static float height = 100f;
    public static float width = 100f;
    public bool alwaysActive;
    public bool active = false;
    public Vector3 areaCenter;
    public MapCoord coordinates;
    public List<Form> allForms;
    public List<Form> items;
    public List<Form> mobs;
    public List<Form> plants;
    public List<Form> devices;

    public Area()
    {
        allForms = new List<Form>();
        items = new List<Form>();
        plants = new List<Form>();
        mobs = new List<Form>();
        devices = new List<Form>();
    }

    public virtual void sortForms()
    {
        foreach(Form f in allForms)
        {
        }

    }

    public virtual void activateArea()
    {
        // Centre is recomputed each time, even when already active.
        areaCenter = coordinates.getGlobalCoordinates();
        // Guard keeps a second activation from spawning duplicates.
        if (!active)
        {
            GameObject areaObject = new GameObject();
            // The object name carries the area's key, so (1,11) and (11,1) give different names.
            areaObject.name = "Area" + coordinates.generateKey();
            foreach (Form f in allForms)
            {
                f.a = this;
                GameObject go = f.castForm();
                go.transform.SetParent(areaObject.transform);
                go.GetComponent<Entity>().activeArea = this;
                // Form positions are relative to the area centre.
                go.transform.position = new Vector3(f.x, f.y, f.z) + areaCenter;
            }
            active = true;
        }
    }

    public virtual void deactivateArea()
    {
        // Forms with no live object, destroyed while the area was loaded or never linked, are forgotten.
        allForms.RemoveAll(f => f.linkedObject == null);
        foreach(Form entity in allForms)
        {
            // A form that moved in from another area keeps its offset from this one.
            entity.a = this;
            entity.deactivateObject();
        }

        active = false;
        // Finds the area object by that same name.
        Object.Destroy(GameObject.Find("Area" + coordinates.generateKey()));
    }
}
