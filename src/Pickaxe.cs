/*
 * Pickaxe tool type; StonePickaxe adds the rock chipping on click.
 */
using UnityEngine;

public class Pickaxe : Tool {

    
}
