/*
 * A liquid container kind with no members of its own.
 */
using UnityEngine;

public class Phial : LiquidContainer {
}
