using System.Runtime.InteropServices;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// The current folder, its items, and folder creation, deletion and renaming.
	/// </summary>
	[ComVisible(true)]
	public interface ITalretecDropboxCurrent
	{
		ITalretecDropboxItem SetCurrentPath(string path);
		string GetCurrentPath();
		void Refresh();
		int GetItemCount();
		ITalretecDropboxItem GetItemAt(int index);
		ITalretecDropboxItem GetItemFromPath(string path);
		bool CreateFolder(string path);
		bool Delete(string deleteName);
		bool Rename(string oldName, string newName);
	}
}
