public enum eFawnLocation
{
	IN_615_CAGE,
	IN_CHAPEL,
	IN_HONEYMOON_SUITE,
	GONE
}
