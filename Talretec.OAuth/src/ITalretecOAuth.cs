using System.Runtime.InteropServices;

namespace Talretec.OAuth
{
	/// <summary>
	/// COM interface of OAuthMain: pick a service, set the client, run the sign-in and read the token.
	/// </summary>
	[ComVisible(true)]
	[Guid("3C1D0E7A-6B52-4F0C-9A1E-2F6D8B4C5A71")]
	public interface ITalretecOAuth
	{
		void SetService(string serviceName);
		void SetClient(ITalretecOAuthClient client);
		bool RunAuthorization();
		void Abort();
		string GetProvider();
		string GetAccessToken();
		ITalretecOAuthGoogleProperty GetGoogleProperty();
		MessageCode GetErrorCode();
		void AddScopes(string scope);
		void DeleteScopes(string scope);
		ITokenInfo GetToken();
	}
}
