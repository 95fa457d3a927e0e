/*
 * TFC provider name and endpoints; a registry Server value can replace their scheme, host and
 * port.
 */
namespace Talretec.OAuth
{
	internal class TFCOAuthRequest : OAuthRequest
	{
		protected override string Provider { get { return "TFC"; } }
		protected override string AuthorizeURI { get { return "https://tfc.platform.example/oauth2/authorize"; } }
		protected override string TokenURI { get { return "https://tfc.platform.example/oauth2/token"; } }
	}
}
