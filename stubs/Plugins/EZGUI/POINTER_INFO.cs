// Plain stand-in for EZ GUI's POINTER_INFO (AnBSoft): the pointer event a control's OnInput receives.
public struct POINTER_INFO
{
	// What the pointer did.
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	// The event this input carries.
	public INPUT_EVENT evt;
}
