/*
 * Glass item type with no behaviour beyond what Item provides.
 */
using UnityEngine;

public class Glass : Item {

}
