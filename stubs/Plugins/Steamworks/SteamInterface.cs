// Plain stand-in for the Steamworks wrapper's interface to a running Steam client (never made here).
public class SteamInterface
{
	private SteamStats m_Stats = new SteamStats();

	public SteamStats Stats
	{
		get { return m_Stats; }
	}
}
