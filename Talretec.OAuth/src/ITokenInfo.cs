using System.Runtime.InteropServices;

namespace Talretec.OAuth
{
	/// <summary>
	/// The token the provider returned.
	/// </summary>
	[ComVisible(true)]
	[Guid("B47C9D21-5E8F-4A60-8C3B-0A2E6F19D854")]
	public interface ITokenInfo
	{
		string AccessToken { get; }
		string RefreshToken { get; }
		string TokenType { get; }
		long ExpiresInSeconds { get; }
	}
}
