/*
 * COM-visible transfer of one file between a local path and a Dropbox path, in either direction,
 * reporting success as a bool.
 */
using System.Runtime.InteropServices;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// File upload and download.
	/// </summary>
	[ComVisible(true)]
	public interface ITalretecDropboxFileTransfer
	{
		bool Upload(string localPath, string uploadPath, bool overwrite);
		bool Download(string downloadPath, string localPath, bool overwrite);
	}
}
