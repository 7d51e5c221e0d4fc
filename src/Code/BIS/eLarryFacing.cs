/// <summary>
/// Two facing directions; Right is value zero, so it is the default.
/// </summary>
public enum eLarryFacing
{
	Right,
	Left
}
