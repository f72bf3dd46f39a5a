/*
 * Holds a list of items as a brew's ingredients and has no behaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Brew
{
    public List<Item> ingredients;
}
