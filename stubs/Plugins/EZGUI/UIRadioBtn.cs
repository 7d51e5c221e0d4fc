// Plain stand-in for EZ GUI's UIRadioBtn (AnBSoft), members this game calls: a button that is selected when clicked.
public class UIRadioBtn : AutoSpriteControlBase
{
	// Whether it is selected.
	public bool Value;

	// Firing selects it.
	protected override void OnFired()
	{
		Value = true;
	}
}
