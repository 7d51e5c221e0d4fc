// Plain stand-in for the Twitter library's access token response (the type only; no network here).
namespace TwitterWindows
{
	public class AccessTokenResponse
	{
	}
}
