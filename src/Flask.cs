/*
 * A liquid container kind with no members beyond those of LiquidContainer.
 */
using UnityEngine;

public class Flask : LiquidContainer {
}
