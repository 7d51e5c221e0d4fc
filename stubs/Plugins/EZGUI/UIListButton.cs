// Plain stand-in for EZ GUI's UIListButton (AnBSoft): a button that is an item of a UIScrollList.
public class UIListButton : UIButton, IUIListObject
{
}
