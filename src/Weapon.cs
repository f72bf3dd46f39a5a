/*
 * Weapon item type with no behaviour beyond Item's.
 */
using UnityEngine;

public class Weapon : Item {

    

}
