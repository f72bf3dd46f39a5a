/*
 * Adds no members to Body.
 */
using UnityEngine;

public class WarniakCorpse : Body {

}
