using UnityEngine;

/// <summary>
/// Column of data required to do a "Say" override....
/// </summary>
public class VerbOverrideSay : VerbOverrideBase
{
	
}
