/// <summary>
/// Nine verb modes, numbered zero through eight; Walk is the default value.
/// </summary>
public enum eVerbState
{
	Walk,
	Look,
	Do,
	Say,
	TasteSmell,
	Zipper,
	InventoryItem,
	PickUp,
	Help
}
