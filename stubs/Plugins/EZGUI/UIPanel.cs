// Plain stand-in for EZ GUI's UIPanel (AnBSoft): a panel brought in and dismissed by the code.
public class UIPanel : UIPanelBase
{
}
