/// <summary>
/// Sorting orders of the drawing layers.
/// </summary>
public static class DisplayLayers {
    /// <summary>
    /// Base sorting order of the interface; its parts sort at offsets from it.
    /// </summary>
    public static int interfaceLayer = 1000;
}
