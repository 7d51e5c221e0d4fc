// Plain stand-in for EZ GUI's EZAnimation (AnBSoft): its enums, with every name this game uses.
public class EZAnimation
{
	// How an animation's values are read.
	public enum ANIM_MODE
	{
		By,
		From,
		To,
		FromTo
	}

	// What an animation changes.
	public enum ANIM_TYPE
	{
		Translate,
		Position,
		Color,
		Scale,
		SCALE = Scale
	}

	// The easing curve of an animation.
	public enum EASING_TYPE
	{
		Linear,
		fastSlow,
		SineIn,
		Sinusoidal_Out,
		Quadratic_Out,
		QuinticOut
	}
}
