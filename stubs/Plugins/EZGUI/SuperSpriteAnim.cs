// Plain stand-in for EZ GUI's SuperSpriteAnim (AnBSoft): one animation of a SuperSprite, with how long it plays.
using System;

[Serializable]
public class SuperSpriteAnim
{
	public string name = "";

	// Seconds the animation plays before it ends; float.PositiveInfinity for one that loops until stopped.
	public float length;
}
