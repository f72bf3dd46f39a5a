using UnityEngine;

/// <summary>
/// Makes the starting area of a new world; Map.Awake then fills the areas around it.
/// </summary>
public class WorldGenerator : MonoBehaviour {

    /// <summary>
    /// The starting area lies at the Artificer's coordinate and holds the crashed shuttle a few
    /// units from him.
    /// </summary>
    public void createNewWorld() {
        Vector3 start = MainLoop.a.transform.position;
        Area startingArea = new Area();
        startingArea.coordinates = new MapCoord(start);
        Vector3 offset = start - startingArea.coordinates.getGlobalCoordinates();

        Shuttle.ShuttleForm shuttle = new Shuttle.ShuttleForm();
        shuttle.x = offset.x + 3;
        shuttle.y = 0;
        shuttle.z = offset.z + 3;
        startingArea.allForms.Add(shuttle);

        MainLoop.m.areas[startingArea.coordinates.generateKey()] = startingArea;
    }

    /// <summary>
    /// There is no save format yet, so this only logs, like MainLoop.loadProtagonist.
    /// </summary>
    public void loadWorld() {
        Debug.Log("Tried to load world...");
    }
}
