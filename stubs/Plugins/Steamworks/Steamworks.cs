// Plain stand-in for the Steamworks wrapper: there is no Steam client here, so its interface is never ready (null).
public static class Steamworks
{
	public static SteamInterface SteamInterface
	{
		get { return null; }
	}
}
