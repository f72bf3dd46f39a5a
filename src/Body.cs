/*
 * Adds no members to HaulableObject; OssimianBody and WarniakCorpse derive from it.
 */
using UnityEngine;

public class Body : HaulableObject {

}
