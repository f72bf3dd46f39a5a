/*
 * Adds no members to Mob; Piq derives from it.
 */
using UnityEngine;

public class PassiveMob : Mob {

}
