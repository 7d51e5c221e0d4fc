[System.Serializable]
public class InventoryItemCheck
{
	public eInventoryItem		itemID;
	public eInventoryItemState	itemState;
	public bool					checkIfFalse = false;
}
