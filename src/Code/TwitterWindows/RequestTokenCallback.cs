/*
 * Callback signature that reports request token success together with its response object.
 */
namespace TwitterWindows
{
	public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
}
