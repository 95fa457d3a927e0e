/*
 * Yandex provider name and endpoints; OAuthRequest appends client id, redirect address and scopes
 * to AuthorizeURI.
 */
namespace Talretec.OAuth
{
	internal class YandexOAuthRequest : OAuthRequest
	{
		protected override string Provider { get { return "Yandex"; } }
		protected override string AuthorizeURI { get { return "https://oauth.yandex.com/authorize"; } }
		protected override string TokenURI { get { return "https://oauth.yandex.com/token"; } }
	}
}
