/*
 * Adds no members to Attack, so it behaves exactly like Attack.
 */
using UnityEngine;

public class BiteAttack : Attack {

}
