// Plain stand-in for EZ GUI's IUIObject (AnBSoft), members this game calls: a control that takes pointer input.
public interface IUIObject : IEZDragDrop
{
}
