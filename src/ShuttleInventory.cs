/*
 * An inventory with no members of its own; the crafting panel adds its result slot to it.
 */
using UnityEngine;

public class ShuttleInventory : Inventory
{
}
