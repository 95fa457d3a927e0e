/*
 * Dropbox provider name and endpoints; OAuthRequest posts the code to TokenURI to get the token.
 */
namespace Talretec.OAuth
{
	internal class DropboxOAuthRequest : OAuthRequest
	{
		protected override string Provider { get { return "Dropbox"; } }
		protected override string AuthorizeURI { get { return "https://www.dropbox.com/oauth2/authorize"; } }
		protected override string TokenURI { get { return "https://api.dropboxapi.com/oauth2/token"; } }
	}
}
