// Plain stand-in for EZ GUI's UIBistateInteractivePanel (AnBSoft), members this game calls: a panel shown or hidden.
public class UIBistateInteractivePanel : UIPanelBase
{
	// Set in the inspector: the panel closes when one of its controls is clicked
	public bool dismissOnChildClick;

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
