using System.Runtime.InteropServices;

namespace Talretec.OAuth
{
	/// <summary>
	/// The caller's application keys: client id (primary), client secret (secondary) and its low key.
	/// </summary>
	[ComVisible(true)]
	[Guid("8E2B6F14-0D3A-4C97-B5E8-71A94C2D3F06")]
	public interface ITalretecOAuthClient
	{
		string GetPrimary();
		string GetSecondary();
		string GetLow();
	}
}
