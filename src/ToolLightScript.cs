/*
 * Adds nothing to its base tool: a click charges its cost and runs the empty base Clicked.
 */
using UnityEngine;

public class ToolLightScript : ToolMasterScript
{
}
