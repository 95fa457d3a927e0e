/*
 * Google provider name and endpoints; it also implements ITalretecOAuthGoogleProperty, a marker
 * interface with no members.
 */
namespace Talretec.OAuth
{
	internal class GoogleOAuthRequest : OAuthRequest, ITalretecOAuthGoogleProperty
	{
		protected override string Provider { get { return "Google"; } }
		protected override string AuthorizeURI { get { return "https://accounts.google.com/o/oauth2/v2/auth"; } }
		protected override string TokenURI { get { return "https://oauth2.googleapis.com/token"; } }
	}
}
