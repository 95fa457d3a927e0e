/*
 * TalretecSpace provider name and endpoints; GetProvider returns the name, and only the paths
 * survive a Server override.
 */
namespace Talretec.OAuth
{
	internal class TalretecSpaceOAuthRequest : OAuthRequest
	{
		protected override string Provider { get { return "TalretecSpace"; } }
		protected override string AuthorizeURI { get { return "https://space.platform.example/oauth2/authorize"; } }
		protected override string TokenURI { get { return "https://space.platform.example/oauth2/token"; } }
	}
}
