using UnityEngine;

/// <summary>
/// A container for most of what a verb override needs to manage interactions.
/// </summary>
public class VerbOverrideLook : VerbOverrideBase
{
	
}
