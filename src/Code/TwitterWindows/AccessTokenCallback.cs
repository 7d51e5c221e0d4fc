/*
 * Callback signature that reports whether an access token request succeeded, plus its response.
 */
namespace TwitterWindows
{
	public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
}
