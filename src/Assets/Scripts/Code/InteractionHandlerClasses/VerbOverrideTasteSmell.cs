using UnityEngine;

/// <summary>
/// A container for most of what a verb override needs to manage TASTE and SMELL interactions.
/// </summary>
public class VerbOverrideTasteSmell : VerbOverrideBase
{
	
}
