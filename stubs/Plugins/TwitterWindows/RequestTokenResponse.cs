// Plain stand-in for the Twitter library's request token response (the type only; no network here).
namespace TwitterWindows
{
	public class RequestTokenResponse
	{
	}
}
