using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kind of land. It fills a new area with fresh forms of the kinds it grows from FormLibrary.forms.
/// </summary>
public class Biome {
    public string biomeName;
    public List<Form.EntityType> grows;
    public int formsPerKind;

    public Biome(string name, int formsPerKind, params Form.EntityType[] grows) {
        biomeName = name;
        this.formsPerKind = formsPerKind;
        this.grows = new List<Form.EntityType>(grows);
    }

    /// <summary>
    /// Each form sits at a random offset from the area centre, inside the area, at height 0.
    /// </summary>
    public Area createArea() {
        Area area = new Area();
        foreach (Form prototype in FormLibrary.forms) {
            if (!grows.Contains(prototype.type)) {
                continue;
            }
            for (int i = 0; i < formsPerKind; i++) {
                Form f = (Form)System.Activator.CreateInstance(prototype.GetType());
                f.x = Random.Range(-Area.width / 2 + 5, Area.width / 2 - 5);
                f.y = 0;
                f.z = Random.Range(-Area.height / 2 + 5, Area.height / 2 - 5);
                area.allForms.Add(f);
            }
        }
        return area;
    }
}
