/*
 * Keeps the square areas around the protagonist loaded. Each frame the protagonist's position
 * becomes a MapCoord, and when it differs from the last one, active areas outside the unload
 * radius are deactivated. Then every coordinate in the neighbourhood is activated, with its area
 * created from a randomly chosen biome on first visit, and currentArea moves to the area
 * underfoot. Areas live in a dictionary keyed by MapCoord.generateKey that initAreaDict must
 * create before any load, and activeAreas lists the active ones without duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map : MonoBehaviour {

    public Dictionary<string, Area> areas;
    public int activationDistance = 1;
    public Area currentArea;
    public BiomeLibrary bl;
    float randomSeed;
    float areaGenerationRandomNumber;
    public List<Area> activeAreas;
    public MapCoord areaCoordinates;
    public MapCoord lastAreaCoordinates;
    public Artificer a;

    private float squareRootOfTwo;







    private void Awake()
    {
        a = GameObject.Find("Artificer").GetComponent<Artificer>();
        lastAreaCoordinates = new MapCoord(a.transform.position);

        activeAreas = new List<Area>();

        squareRootOfTwo = Mathf.Sqrt(2);
        
        randomSeed = 321;
        // Drawn once per map and passed to every biome choice.
        areaGenerationRandomNumber = Random.value;
        bl = new BiomeLibrary();

        // The starting neighbourhood is loaded before currentArea is read, so its key is already
        // present.
        loadAreasOnChange(lastAreaCoordinates);

        currentArea = areas[lastAreaCoordinates.generateKey()];
    }

    private void Start()
    {

    }



    private void Update()
    {
        updateAreaCoordinates();
            


    }

    void updateAreaCoordinates()
    {
        MapCoord newCoordinates = new MapCoord(a.transform.position);
         
        if (newCoordinates != lastAreaCoordinates)
        {
            // Unloading is measured from the new coordinates, so areas still in range stay active
            // through the move.
            unloadAreasOnChange(newCoordinates);
            loadAreasOnChange(newCoordinates);
            // The load has just created the new area if it did not exist yet.
            currentArea = areas[newCoordinates.generateKey()];

            lastAreaCoordinates = newCoordinates;
        }

        
    }

    void unloadAreasOnChange(MapCoord newCoordinates)
    {

        List<Area> toRemove = new List<Area>();

        foreach(Area a in activeAreas)
        {
            float dist = MapCoord.distance(a.coordinates, newCoordinates);
            // The radius is activationDistance times the square root of two, about 1.414 for the
            // default of 1, so an area at distance 2 is unloaded.
            if(dist > Mathf.Sqrt(2 * Mathf.Pow(activationDistance,2)))
            {
                a.deactivateArea();
                toRemove.Add(a);
            }
        }

        // Removal waits for a second loop because changing activeAreas inside its own foreach
        // would throw.
        foreach(Area a in toRemove)
        {
            activeAreas.Remove(a);
        }
    }

    void loadAreasOnChange(MapCoord newCoordinates)
    {

        List<MapCoord> neighborhood = MapCoord.generateNeighborhood(newCoordinates, activationDistance);
        foreach(MapCoord mc in neighborhood)
        {
            // A missing key and a key holding null both get a new area. An existing area is
            // activated again, which only refreshes its center if it is already active.
            if (areas.ContainsKey(mc.generateKey()))
            {
                if (areas[mc.generateKey()] != null)
                {
                    areas[mc.generateKey()].activateArea();
                    if (!activeAreas.Contains(areas[mc.generateKey()]))
                    {
                        activeAreas.Add(areas[mc.generateKey()]);

                    }
                }
                else
                {
                    areas[mc.generateKey()] = createNewArea(mc);
                    areas[mc.generateKey()].activateArea();
                    if (!activeAreas.Contains(areas[mc.generateKey()]))
                    {
                        activeAreas.Add(areas[mc.generateKey()]);
                    }
                }

            }
            else
            {
                areas[mc.generateKey()] = createNewArea(mc);
                areas[mc.generateKey()].activateArea();
                if (!activeAreas.Contains(areas[mc.generateKey()]))
                {
                    activeAreas.Add(areas[mc.generateKey()]);
                }
            }
        }
    }

    Area createNewArea(MapCoord mc)
    {
        Biome selectedBiome = bl.selectBiomeAtRandom(mc,areaGenerationRandomNumber);
        Area newArea = selectedBiome.createArea();
        // Coordinates must be set before activation, because activateArea places forms relative to
        // them.
        newArea.coordinates = mc;
        newArea.b = selectedBiome;
        return newArea;

        

    }

    internal void initAreaDict()
    {
        areas = new Dictionary<string, Area>();
    }
}
