using System.Runtime.InteropServices;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// One file or folder in Dropbox.
	/// </summary>
	[ComVisible(true)]
	public interface ITalretecDropboxItem
	{
		string GetName();
		string GetPath();
		string GetURL();
		bool IsFile();
		long GetSize();
		string GetLastModifiedTime();
	}
}
