/// <summary>
/// Three places an inventory item can be; Nowhere is the zero default.
/// </summary>
public enum eInventoryItemState
{
	Nowhere,
	InScene,
	InInventory
}
