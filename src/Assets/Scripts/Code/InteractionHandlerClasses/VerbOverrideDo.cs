using UnityEngine;

/// <summary>
/// Column of data required to do a "Do" override....
/// </summary>
public class VerbOverrideDo : VerbOverrideBase
{
	
}
