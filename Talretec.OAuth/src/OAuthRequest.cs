using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace Talretec.OAuth
{
	/// <summary>
	/// The sign-in steps every service shares: the request address with the client id and the
	/// chosen redirect address, and the exchange of the code that comes back for a token. Each
	/// service class names its endpoints.
	/// </summary>
	internal abstract class OAuthRequest : IOAuthRequest
	{
		// A "Server" value here (e.g. http://127.0.0.1:52500) takes the place of the scheme, host
		// and port of every service endpoint; the paths stay.
		private const string RegistryPath_OAuth = @"SOFTWARE\TALRETEC\Shared\OAuth";
		private const string RegistryName_Server = "Server";

		private ITalretecOAuthClient client;
		private string redirectURI;
		private TokenInfo token;
		private readonly List<string> scopes = new List<string>();

		protected abstract string Provider { get; }
		protected abstract string AuthorizeURI { get; }
		protected abstract string TokenURI { get; }

		public void SetClient(ITalretecOAuthClient client)
		{
			this.client = client;
		}

		public string GetRedirectURI() { return "http://localhost:52501/"; }
		public string GetRedirectURI2() { return "http://localhost:52502/"; }
		public string GetRedirectURI3() { return "http://localhost:52503/"; }

		public string GetRequestURI(string redirectURI)
		{
			if (client == null || String.IsNullOrEmpty(redirectURI))
				return null;

			this.redirectURI = redirectURI;
			this.token = null;
			string uri = ServerURI(AuthorizeURI) + "?response_type=code&client_id=" + Uri.EscapeDataString(client.GetPrimary())
				+ "&redirect_uri=" + Uri.EscapeDataString(redirectURI);
			if (scopes.Count > 0)
				uri += "&scope=" + Uri.EscapeDataString(String.Join(" ", scopes));
			return uri;
		}

		/// <summary>
		/// Takes the browser's request to the redirect address, exchanges its code for a token and
		/// answers the browser with the outcome.
		/// </summary>
		public void HttpListenerCallback(IAsyncResult result)
		{
			HttpListenerContext context = ((HttpListener)result.AsyncState).EndGetContext(result);
			string code = context.Request.QueryString["code"];
			if (String.IsNullOrEmpty(code))
				Util.WriteLog("[Talretec.OAuth.OAuthRequest-HttpListenerCallback] No code : " + context.Request.QueryString["error"]);
			else
				RequestToken(code);

			bool ok = !String.IsNullOrEmpty(GetAccessToken());
			byte[] page = Encoding.UTF8.GetBytes("<html><body>" + (ok ? "Sign-in complete. You may close this window." : "Sign-in failed.") + "</body></html>");
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.ContentLength64 = page.Length;
			context.Response.OutputStream.Write(page, 0, page.Length);
			context.Response.Close();
		}

		private void RequestToken(string code)
		{
			NameValueCollection values = new NameValueCollection();
			values["grant_type"] = "authorization_code";
			values["code"] = code;
			values["redirect_uri"] = redirectURI;
			values["client_id"] = client.GetPrimary();
			values["client_secret"] = client.GetSecondary();
			try
			{
				using (WebClient web = new WebClient())
				{
					ReadToken(JObject.Parse(Encoding.UTF8.GetString(web.UploadValues(ServerURI(TokenURI), "POST", values))));
				}
			}
			catch (Exception ex)
			{
				Util.WriteLog("[Talretec.OAuth.OAuthRequest-RequestToken] Exception : " + ex.ToString());
			}
		}

		private void ReadToken(JObject json)
		{
			token = new TokenInfo((string)json["access_token"], (string)json["refresh_token"], (string)json["token_type"], (long?)json["expires_in"] ?? 0);
		}

		private static string ServerURI(string uri)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath_OAuth))
			{
				string server = key == null ? null : key.GetValue(RegistryName_Server) as string;
				if (String.IsNullOrEmpty(server))
					return uri;
				return server.TrimEnd('/') + new Uri(uri).AbsolutePath;
			}
		}

		public string GetAccessToken()
		{
			return token == null ? "" : token.AccessToken;
		}

		public string GetProvider()
		{
			return Provider;
		}

		public void AddScopes(string scope)
		{
			if (!scopes.Contains(scope))
				scopes.Add(scope);
		}

		public void DeleteScopes(string scope)
		{
			scopes.Remove(scope);
		}

		public ITokenInfo GetToken()
		{
			return token;
		}
	}
}
