// Plain stand-in for EZ GUI's AnimParams (AnBSoft): one animation element of a transition, kept as set.
using UnityEngine;

public class AnimParams
{
	// What the element animates.
	public EZAnimation.ANIM_TYPE type;

	public EZAnimation.ANIM_MODE mode;

	public EZAnimation.EASING_TYPE easing;

	// Seconds before it starts, and how long it runs.
	public float delay;

	public float duration;

	// The values it animates from and to, as the mode reads them.
	public Vector3 vec;

	public Vector3 vec2;

	public Color color;

	public AnimParams(EZAnimation.ANIM_TYPE type)
	{
		this.type = type;
	}
}
