/*
 * An Entity with no added behaviour of its own.
 */
using UnityEngine;

public class HaulableObject : Entity {
    
}
