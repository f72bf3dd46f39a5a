/*
 * Adds no members to Mob, so it acts as a plain Mob.
 */
using UnityEngine;

public class Golem : Mob {

}
