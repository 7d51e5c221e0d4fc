/*
 * Callback signature carrying only a success flag for posting a tweet.
 */
namespace TwitterWindows
{
	public delegate void PostTweetCallback(bool success);
}
