/// <summary>
/// Nine slot keys, numbered zero through eight in declaration order.
/// </summary>
public enum eMadLibs
{
	LarryBody,
	LarryVideo,
	LarryClothing,
	LoverName,
	LoverBody,
	LoverClothing,
	LoverObject,
	LoverLocation,
	LoverTogether
}
