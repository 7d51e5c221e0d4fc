// Plain stand-in for the Steamworks wrapper's stats and achievements: with no Steam client, nothing is stored.
public class SteamStats
{
	// No Steam client: the achievement is not set.
	public bool SetAchievement(string name)
	{
		return false;
	}

	public bool StoreStats()
	{
		return false;
	}

	public bool ResetAllStats(bool achievementsToo)
	{
		return false;
	}
}
