/*
 * Adds nothing to Device; WoodenChest derives from it.
 */
using UnityEngine;

public class Storage : Device
{
}
