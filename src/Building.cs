/*
 * Adds nothing to Entity; WoodenShelter derives from it.
 */
using UnityEngine;

public class Building : Entity
{
}
