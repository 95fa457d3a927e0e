using System.Runtime.InteropServices;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// Dropbox connection: sign-in, sign-out, the current folder and file transfer.
	/// </summary>
	[ComVisible(true)]
	public interface ITalretecDropboxMain
	{
		bool Open();
		void Close();
		void Abort();
		bool IsOpen();
		string GetRootURL();
		string GetAccountEMail();
		string GetLastErrorMessage();
		void SeParentWin32Handle(long handle);
		bool IsExist(string path);
		ITalretecDropboxCurrent GetCurrent();
		ITalretecDropboxFileTransfer GetFileTransfer();
	}
}
