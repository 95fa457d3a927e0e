using System.Runtime.InteropServices;

namespace Talretec.OAuth
{
	/// <summary>
	/// Marks the Google sign-in, which OAuthMain.GetGoogleProperty hands out; callers use no member of it.
	/// </summary>
	[ComVisible(true)]
	[Guid("5D0F3A86-2C71-4B1E-9F47-D8E6B3A2C190")]
	public interface ITalretecOAuthGoogleProperty
	{
	}
}
