using UnityEngine;

/// <summary>
/// A container for most of what a verb override needs to manage walk interactions.
/// </summary>
public class VerbOverrideWalk : VerbOverrideBase
{
}
