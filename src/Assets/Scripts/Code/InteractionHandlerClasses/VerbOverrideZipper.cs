using UnityEngine;

/// <summary>
/// A container for most of what a verb override needs to manage interactions involving the zipper around your neck.
/// </summary>
public class VerbOverrideZipper : VerbOverrideBase
{
}
