// Plain stand-in for UniShare's Twitter platform: never signs in.
public class Twitter : OpenPlatformBase
{
	private static Twitter s_Instance;

	public static Twitter instance
	{
		get { return GetOrCreate(ref s_Instance); }
	}

	protected override UniShare.PlatformType Platform
	{
		get { return UniShare.PlatformType.TWITTER; }
	}
}
