/*
 * Moves one file between a local path and Dropbox by preparing the local side and then showing a
 * modal FileTransferDlg, which does the actual transfer. Upload first checks whether the local
 * file can be opened for reading. If it cannot, it uploads a numbered temporary copy instead and
 * deletes that copy afterwards. Download moves an existing local file aside to a numbered backup,
 * puts it back when the dialog fails and deletes it on success. Both methods return true only when
 * the dialog closes with DialogResult.OK.
 */
using System;
using System.Runtime.InteropServices;
using Dropbox.Api;
using System.IO;

namespace Talretec.Vfs.DropboxWrap
{
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecDropboxFileTransfer))]

	public sealed class FileTransfer : ITalretecDropboxFileTransfer, IDisposable
	{

		private ITalretecDropboxMain main;
		private bool disposed = false;

		public FileTransfer(ITalretecDropboxMain main)
		{
			this.main = main;
		}

		#region IDisposable Members

		// Implement IDisposable
		public void Dispose() 
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)  
		{ 
			if (disposed)
			{
				return;
			}
			
			if (disposing)
			{
				// クラスの内部で使用している IDisposable な参照を開放する
				this.main = null;
			}
			disposed = true;
		}

		private void UnregisterEvent() 
		{
		}
		#endregion

		#region IDropboxFileTransfer Members

		public bool Upload(string localPath, string uploadPath, bool overwrite)
		{
			if (string.IsNullOrEmpty(localPath) || string.IsNullOrEmpty(uploadPath))
			{
				return false;
			}

			// With overwrite false, an existing target fails the upload up front; when main is
			// null this existence check is skipped.
			if (overwrite == false && main != null && main.IsExist(uploadPath))
			{
				return false;
			}

			FileInfo tmpFileInfo = null;
			FileStream fs = null;
			bool fileuse = false;

			try
			{
				// The stream is opened and closed at once only to probe read access; any exception
				// counts the file as in use.
				fs = new FileStream(localPath, FileMode.Open, FileAccess.Read);
				fs.Close();
				fs = null;
			}
			catch (Exception)
			{
				// ファイルがオープンしていた場合はアップロードが
				//  失敗するため、一時ファイルに退避する
				fileuse = true;
			}

			if (fileuse)
			{
				string tmpFilePath;
				int index = 1;
				// Takes the first free name, so for "C:\a.txt" it tries "C:\a.txt_(1)", then
				// "C:\a.txt_(2)", and so on.
				while(true)
				{
					tmpFilePath = string.Format("{0}_({1})", localPath, index);
					if (System.IO.File.Exists(tmpFilePath) == false)
					{
						break;
					}
					index++;
				}

				System.IO.FileInfo fileInfo = new System.IO.FileInfo(localPath);
				try
				{
					tmpFileInfo = fileInfo.CopyTo(tmpFilePath, true);
					// From here on the dialog reads the copy rather than the original; if the copy
					// fails, the upload returns false.
					localPath = tmpFilePath;
				}
				catch (Exception)
				{
					return false;
				}
			}

			FileTransferDlg dlg = new FileTransferDlg(FileTransferDlg.TransType.Upload);
			dlg.WebPath = Util.ConvertDropboxPath(uploadPath);
			dlg.LocalPath = localPath;
			dlg.OverWrite = overwrite;

			System.Windows.Forms.DialogResult result;
			// When a parent handle was set through Util.SetWin32Handle, the dialog is owned by
			// that window.
			if (Util.GetWin32Handle() != null)
			{
				result = dlg.ShowDialog(Util.GetWin32Handle());
			}
			else
			{
				result = dlg.ShowDialog();
			}

            // The temporary copy is removed whatever the result; by now the dialog has closed its
            // read stream.
            if (tmpFileInfo != null)
            {
                tmpFileInfo.Delete();
            }

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				(this.main.GetCurrent() as Current).UpdateItem(uploadPath);
			}

			if (result != System.Windows.Forms.DialogResult.OK)
			{
				return false;
			}
			return true;
		}

		public bool Download(string downloadPath, string localPath, bool overwrite)
		{
			if (string.IsNullOrEmpty(downloadPath) || string.IsNullOrEmpty(localPath))
			{
				return false;
			}

			// A remote path that does not exist fails up front; with main null the check is
			// skipped.
			if (this.main != null && !this.main.IsExist(downloadPath))
			{
				return false;
			}

			if (DropboxMain.dropboxClient == null) {
				return false;
			}

			string backupPath = null;
			// An existing local file fails the call unless overwrite is true; otherwise it is
			// renamed to a free "_(n)" name so it can be restored.
			if (File.Exists(localPath) == true)
			{
				if (overwrite == false)
				{
					return false;
				}

				try
				{
					int index = 1;
					do
					{
						backupPath = string.Format("{0}_({1})", localPath, index++);
					} while (File.Exists(backupPath));
					File.Move(localPath, backupPath);
				}
				catch (Exception)
				{
					return false;
				}
			}

			// Creates the target folder when it is missing; an existing folder is not an error.
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(localPath));

			FileTransferDlg dlg = new FileTransferDlg(FileTransferDlg.TransType.Download);
			dlg.WebPath = Util.ConvertDropboxPath(downloadPath);
			dlg.LocalPath = localPath;

			System.Windows.Forms.DialogResult result;
			if (Util.GetWin32Handle() != null)
			{
				result = dlg.ShowDialog(Util.GetWin32Handle());
			}
			else
			{
				result = dlg.ShowDialog();
			}

			// On failure, any partial file is deleted and the backup is moved back; errors while
			// restoring are swallowed and the result stays false.
			if (result != System.Windows.Forms.DialogResult.OK)
			{
				if (backupPath != null)
				{
					try
					{
						if (File.Exists(localPath))
						{
							File.Delete(localPath);
						}
						File.Move(backupPath, localPath);
					}
					catch (Exception)
					{
					}
				}
				return false;
			}

			// On success the backup is dropped; if that delete fails, the file is left behind and
			// true is still returned.
			if (backupPath != null)
			{
				try
				{
					File.Delete(backupPath);
				}
				catch (Exception)
				{
				}
			}
			return true;
		}
		#endregion
	}
}
