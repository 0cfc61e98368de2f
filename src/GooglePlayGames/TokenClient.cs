/*
 * Declares an internal client that returns the email and access token, plus an authorization code
 * or id token for a server client id.
 */
namespace GooglePlayGames
{
	internal interface TokenClient
	{
		string GetEmail();

		string GetAccessToken();

		string GetAuthorizationCode(string serverClientId);

		string GetIdToken(string serverClientId);
	}
}
