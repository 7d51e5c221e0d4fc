// The text of a row of the keyed string tables (see StringTable) in one language column
public static class Localization
{
	public static string GetLocalizedString(int index, int column)
	{
		return StringTable.GetEntry(index, column);
	}
}
