// Plain stand-in for EZ GUI's IUIObject (AnBSoft), members this game calls: a control that takes pointer input.
public interface IUIObject : IEZDragDrop
{
	// The pointer's event reaches the control (the host makes clicks through it, as EZ GUI's input does).
	void OnInput(ref POINTER_INFO ptr);
}
