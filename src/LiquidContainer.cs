/*
 * An Item subtype that adds no members; Flask and Phial derive from it.
 */
using UnityEngine;

public class LiquidContainer : Item {
}
