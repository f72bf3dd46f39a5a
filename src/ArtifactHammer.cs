/*
 * A weapon item type that adds nothing to what Weapon already does.
 */
using UnityEngine;

public class ArtifactHammer : Weapon {

}
