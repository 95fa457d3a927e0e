using System;
using System.Windows.Forms;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// Path conversion and the parent window of the transfer dialog.
	/// </summary>
	internal static class Util
	{
		private static IWin32Window parentWindow;

		/// <summary>
		/// Turns a Dropbox web address (Define.ROOT_URL and below) or a path into a Dropbox path:
		/// "https://www.dropbox.com/home/a%20b/" gives "/a b", the root is "/".
		/// </summary>
		public static string ConvertDropboxPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return path;
			}

			if (path.StartsWith(Define.ROOT_URL, StringComparison.OrdinalIgnoreCase))
			{
				path = path.Substring(Define.ROOT_URL.Length);
			}
			path = Uri.UnescapeDataString(path).TrimEnd('/');
			if (!path.StartsWith("/"))
			{
				path = "/" + path;
			}
			return path;
		}

		public static void SetWin32Handle(long handle)
		{
			parentWindow = handle == 0 ? null : new Win32Window(new IntPtr(handle));
		}

		public static IWin32Window GetWin32Handle()
		{
			return parentWindow;
		}

		private class Win32Window : IWin32Window
		{
			public Win32Window(IntPtr handle)
			{
				Handle = handle;
			}

			public IntPtr Handle { get; private set; }
		}
	}
}
