/*
 * Holds a Win32 extended window style constant for native interop.
 */
namespace Talretec.Controls.Native
{
	public static class WSEXDef
	{
		/// <summary>
		/// Puts a visible top-level window on the taskbar.
		/// </summary>
		public const int WS_EX_APPWINDOW = 0x40000;
	}
}
