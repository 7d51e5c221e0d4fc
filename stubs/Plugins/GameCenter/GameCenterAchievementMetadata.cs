// Plain stand-in for Prime31's GameCenterAchievementMetadata: an achievement's description (the type only).
public class GameCenterAchievementMetadata
{
}
