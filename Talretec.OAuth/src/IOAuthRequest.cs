using System;

namespace Talretec.OAuth
{
	/// <summary>
	/// One service's sign-in: its redirect addresses, request address, the listener callback that
	/// takes the code and exchanges it for a token, and the scopes it asks for.
	/// </summary>
	internal interface IOAuthRequest
	{
		void SetClient(ITalretecOAuthClient client);
		string GetRedirectURI();
		string GetRedirectURI2();
		string GetRedirectURI3();
		string GetRequestURI(string redirectURI);
		void HttpListenerCallback(IAsyncResult result);
		string GetAccessToken();
		string GetProvider();
		void AddScopes(string scope);
		void DeleteScopes(string scope);
		ITokenInfo GetToken();
	}
}
