/*
 * Adds nothing to Device; SimpleDesk derives from it.
 */
using UnityEngine;

public class ResearchStation : Device
{
}
