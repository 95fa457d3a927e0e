using System.Runtime.InteropServices;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// Hands over an access token that was obtained elsewhere, and drops it again.
	/// </summary>
	[ComVisible(true)]
	public interface ITalretecDropboxCertify
	{
		bool SetValidProduct(string productInfo);
		void ClearValidProduct(string productInfo, string account);
	}
}
