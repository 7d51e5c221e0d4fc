// Plain stand-in for Prime31's GameCenterPlayer: a Game Center player (none here; the type only).
public class GameCenterPlayer
{
}
