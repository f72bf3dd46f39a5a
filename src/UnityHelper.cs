/*
 * Static helpers: reset a transform's local state, give a quarter of the screen size, and scale
 * one axis of a vector.
 */
using UnityEngine;

public static class UnityHelper {
    /// <summary>
    /// Local position zero, rotation identity and scale one.
    /// </summary>
    public static void zeroTransform(Transform t) {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static Vector3 QuarterOfScreen() {
        return new Vector3(Screen.width / 4f, Screen.height / 4f, 0);
    }

    /// <summary>
    /// A factor of -1 mirrors x. Vector3 is a struct, so the caller's vector is left unchanged.
    /// </summary>
    public static Vector3 flipX(Vector3 v, float factor) {
        v.x *= factor;
        return v;
    }

    public static Vector3 flipZ(Vector3 v, float factor) {
        v.z *= factor;
        return v;
    }
}
