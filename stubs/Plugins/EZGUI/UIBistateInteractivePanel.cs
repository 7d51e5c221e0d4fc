// Plain stand-in for EZ GUI's UIBistateInteractivePanel (AnBSoft), members this game calls: a panel shown or hidden.
public class UIBistateInteractivePanel : UIPanelBase
{
	// Brings the panel in.
	public void Reveal()
	{
		BringIn();
	}

	// Dismisses the panel.
	public void Hide()
	{
		Dismiss();
	}
}
