/*
 * Holds the fields OAuthRequest.ReadToken reads from the token answer's JSON; private setters keep
 * them as the constructor set them.
 */
namespace Talretec.OAuth
{
	/// <summary>
	/// The token fields a service's token answer holds.
	/// </summary>
	internal class TokenInfo : ITokenInfo
	{
		public TokenInfo(string accessToken, string refreshToken, string tokenType, long expiresInSeconds)
		{
			AccessToken = accessToken;
			RefreshToken = refreshToken;
			TokenType = tokenType;
			ExpiresInSeconds = expiresInSeconds;
		}

		public string AccessToken { get; private set; }
		public string RefreshToken { get; private set; }
		public string TokenType { get; private set; }
		/// <summary>
		/// Zero when the answer lacks expires_in.
		/// </summary>
		public long ExpiresInSeconds { get; private set; }
	}
}
