// Plain stand-in for EZ GUI's IEZDragDrop (AnBSoft): the data a control carries, which callers read through it.
public interface IEZDragDrop
{
	// Any data the code attaches to the control.
	object Data { get; set; }
}
