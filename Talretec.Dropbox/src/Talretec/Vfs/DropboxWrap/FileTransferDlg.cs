/*
 * Small progress dialog that runs one Dropbox upload or download the first time it becomes
 * visible, then closes itself. Callers set WebPath, LocalPath and OverWrite before calling
 * ShowDialog. ShowDialog then returns OK when the transfer finished and Abort when any exception
 * was thrown.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dropbox.Api.Files;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// Progress dialog that runs one upload or download through DropboxMain.dropboxClient when it
	/// is first shown (the sibling of the Yandex.Disk FileTransferDlg).
	/// </summary>
	[ComVisible(false)]
	class FileTransferDlg : Form
	{
		[ComVisible(false)]
		public enum TransType : int
		{
			Download = 0,
			Upload,
		};

		private bool runFileTrans = false;
		private TransType transType;
		private ProgressBar progressBar;

		public string WebPath { get; set; }
		public string LocalPath { get; set; }
		public bool OverWrite { get; set; }

		public FileTransferDlg(TransType transType)
		{
			this.transType = transType;

			this.progressBar = new ProgressBar();
			this.progressBar.Dock = DockStyle.Fill;
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.ClientSize = new System.Drawing.Size(334, 31);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = transType == TransType.Upload ? "Dropbox - Upload" : "Dropbox - Download";
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			// runFileTrans makes sure the transfer starts only once, even if VisibleChanged fires
			// again, for example when the form hides on closing.
			if (this.Visible == true && runFileTrans == false)
			{
				runFileTrans = true;
				RunFileTrans();
			}
		}

		/// <summary>
		/// As async void, this returns to OnVisibleChanged at the first await and resumes on the UI
		/// thread, so setting DialogResult and calling Close afterwards happen on that thread.
		/// </summary>
		private async void RunFileTrans()
		{
			try
			{
				if (transType == TransType.Upload)
				{
					using (FileStream file = File.OpenRead(LocalPath))
					{
						// OverWrite true replaces an existing Dropbox file; otherwise Add mode is
						// used.
						WriteMode mode = OverWrite ? WriteMode.Overwrite.Instance : WriteMode.Add.Instance;
						await DropboxMain.dropboxClient.Files.UploadAsync(WebPath, mode, body: file);
					}
				}
				else
				{
					// The response body is copied into LocalPath; File.Create empties any file
					// already there.
					using (var response = await DropboxMain.dropboxClient.Files.DownloadAsync(WebPath))
					using (Stream content = await response.GetContentAsStreamAsync())
					using (FileStream file = File.Create(LocalPath))
					{
						await content.CopyToAsync(file);
					}
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception)
			{
				// Every failure, such as an unreadable local file or an API error, ends as Abort,
				// which FileTransfer treats as a failed transfer.
				DialogResult = DialogResult.Abort;
			}
			Close();
		}
	}
}
