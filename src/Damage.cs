/*
 * Lists the damage types and builds zeroed arrays with one slot per type, indexed by casting a
 * DamageType to int.
 */
using UnityEngine;

public static class Damage {
    public enum DamageType {
       Slash, Pierce, Blunt, Fire, Cold, Electric, Entropic, Arcane, Acid 
    }

    public static float[] initDamageArray() {
        return new float[System.Enum.GetNames(typeof(DamageType)).Length];
    }
}
