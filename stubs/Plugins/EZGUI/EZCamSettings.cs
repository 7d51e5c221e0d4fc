// Plain stand-in for EZ GUI's EZCamSettings (AnBSoft): a camera the UIManager takes input through.
using System;
using UnityEngine;

[Serializable]
public class EZCamSettings
{
	public Camera camera;

	// The layers it takes input on, and how far its rays reach.
	public int mask = -1;

	public float rayDepth = float.PositiveInfinity;
}
