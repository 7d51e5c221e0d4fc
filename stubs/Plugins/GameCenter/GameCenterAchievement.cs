// Plain stand-in for Prime31's GameCenterAchievement: an achievement and how far it is complete.
public class GameCenterAchievement
{
	public string identifier = "";

	// 0 to 100.
	public float percentComplete;
}
