using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The biomes of the world; between them they grow every kind of form the FormLibrary lists.
/// </summary>
public class BiomeLibrary {
    public List<Biome> biomes;

    public BiomeLibrary() {
        biomes = new List<Biome>();
        biomes.Add(new Biome("Wailwood", 3, Form.EntityType.Tree, Form.EntityType.Plant, Form.EntityType.Resource));
        biomes.Add(new Biome("Marsh", 3, Form.EntityType.Plant, Form.EntityType.Resource, Form.EntityType.Device));
    }

    /// <summary>
    /// The same coordinate and random number always pick the same biome.
    /// </summary>
    public Biome selectBiomeAtRandom(MapCoord mc, float randomNumber) {
        int hash = mc.x * 73856093 ^ mc.y * 19349663 ^ (int)(randomNumber * 83492791);
        return biomes[Mathf.Abs(hash % biomes.Count)];
    }
}
