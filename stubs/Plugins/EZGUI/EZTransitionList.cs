// Plain stand-in for EZ GUI's EZTransitionList (AnBSoft): the transitions of a control or panel, by index.
public class EZTransitionList
{
	public EZTransition[] list;

	public EZTransitionList(EZTransition[] list)
	{
		this.list = list;
	}
}
