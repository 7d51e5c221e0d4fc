// Plain stand-in for EZ GUI's PackedSprite (AnBSoft), members this game calls: an animated sprite's frame rate.
public class PackedSprite : SpriteRoot
{
	// Frames per second of its animation.
	public float framerate = 15.0f;

	public void SetFramerate(float fps)
	{
		framerate = fps;
	}
}
