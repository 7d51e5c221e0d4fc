// Plain stand-in for the UniShare plug-in's shared types: which platform answered and how.
public static class UniShare
{
	public enum PlatformType
	{
		FACEBOOK,
		TWITTER
	}

	public enum ReturnType
	{
		SUCCESS,
		FAILED
	}

	// A platform's answer to a sign-in or a share.
	public class ResponseResult
	{
		public PlatformType platformType;

		public ReturnType returnType;

		public ResponseResult(PlatformType platformType, ReturnType returnType)
		{
			this.platformType = platformType;
			this.returnType = returnType;
		}
	}
}
