// Plain stand-in for EZ GUI's UIListItem (AnBSoft): a selectable item of a UIScrollList.
public class UIListItem : UIListButton
{
}
