/*
 * Plain data record for a world object, holding its type, its position relative to its area's
 * centre and the live GameObject cast from it. deactivateObject writes the object's current offset
 * into x, y and z before destroying it, so the form keeps where the object stood.
 */
using UnityEngine;

public class Form {
    public enum EntityType { Resource, Plant, Tree, Mob, Device, Building, Weapon, Tool, Item, RockDeposit, Storage};
    public string formId;

    public EntityType type;

    public float x;
    public float y;
    public float z;

    public Area a;

    public GameObject linkedObject;

    public virtual void UpdateForm(GameObject g) {
        x = g.transform.position.x - a.areaCenter.x;
        y = g.transform.position.y - a.areaCenter.y;
        z = g.transform.position.z - a.areaCenter.z;
    }

    public virtual GameObject castForm() {
        return null;
    }

    public virtual void saveForm() {
        return;
    }

    public void linkArea() {
        
    }

    public virtual Form loadForm() {
        return null;
    }

    public virtual void deactivateObject() {
        if (linkedObject != null) {
            UpdateForm(linkedObject);
            Object.Destroy(linkedObject);
        }
    }
}
