using UnityEngine;

public static class MathHelp {
    /// <summary>
    /// The square root of two.
    /// </summary>
    public static float SquareRootOfTwo = Mathf.Sqrt(2);

    /// <summary>
    /// Gives -1, 0 or 1; unlike Mathf.Sign, zero stays 0, so no input means no drift.
    /// </summary>
    public static float Sign(float f) {
        if (f > 0) {
            return 1;
        } else if (f < 0) {
            return -1;
        }
        return 0;
    }

    public static float Distance(Vector3 a, Vector3 b) {
        return (a - b).magnitude;
    }
}
