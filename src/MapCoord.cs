using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Index of an area along world x and z. An area spans its centre plus or minus half its size.
/// </summary>
public class MapCoord {
    public int x;
    public int y;

    public MapCoord(int x, int y) {
        this.x = x;
        this.y = y;
    }

    public MapCoord(Vector3 position) {
        x = Mathf.RoundToInt(position.x / Area.width);
        y = Mathf.RoundToInt(position.z / Area.height);
    }

    /// <summary>
    /// Both indices joined by a comma, so (1,11) and (11,1) give different keys.
    /// </summary>
    public string generateKey() {
        return x.ToString() + "," + y.ToString();
    }

    public Vector3 getGlobalCoordinates() {
        return new Vector3(x * Area.width, 0, y * Area.height);
    }

    public static float distance(MapCoord a, MapCoord b) {
        return Mathf.Sqrt(Mathf.Pow(a.x - b.x, 2) + Mathf.Pow(a.y - b.y, 2));
    }

    /// <summary>
    /// Every coordinate within d of the centre on both axes, 3 by 3 for d = 1.
    /// </summary>
    public static List<MapCoord> generateNeighborhood(MapCoord centre, int d) {
        List<MapCoord> neighborhood = new List<MapCoord>();
        for (int i = -d; i <= d; i++) {
            for (int j = -d; j <= d; j++) {
                neighborhood.Add(new MapCoord(centre.x + i, centre.y + j));
            }
        }
        return neighborhood;
    }

    public static bool operator ==(MapCoord a, MapCoord b) {
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) {
            return ReferenceEquals(a, b);
        }
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(MapCoord a, MapCoord b) {
        return !(a == b);
    }
}
