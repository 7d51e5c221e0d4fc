// Plain stand-in for UniShare's Facebook platform: never signs in.
public class Facebook : OpenPlatformBase
{
	private static Facebook s_Instance;

	public static Facebook instance
	{
		get { return GetOrCreate(ref s_Instance); }
	}

	protected override UniShare.PlatformType Platform
	{
		get { return UniShare.PlatformType.FACEBOOK; }
	}
}
