using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    [ComVisible(false)]
    class FileTransferDlg : Form
    {
        #region TransType
        [ComVisible(false)]
        public enum TransType : int
        {
            Download = 0,
            Upload,
        };
        #endregion

        #region Member Variable
        private bool runFileTrans = false;
        private TransType transType;
        private StringManager stringManager;
        private System.ComponentModel.IContainer components = null;
        private ProgressBar progressBar;
        #endregion

        #region Property
        public string LocalPath { get; set; }
        public Uri Uri { get; set; }
        #endregion

        #region FileTransferDlg
        public FileTransferDlg(TransType transType, StringManager stringManager)
        {
            InitializeComponent();
            this.transType = transType;
            this.stringManager = stringManager;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // 창 크기를 설정한다.
            this.Width = 350;
            this.Height = 70;

            if (transType == TransType.Upload)
                this.Text = stringManager.GetString("IDS_Upload");
            else
                this.Text = stringManager.GetString("IDS_Download");

            progressBar.Dock = DockStyle.Fill;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Window가 Visible 상태로 처음 변경되면서 파일 전송을 수행한다.
            if (this.Visible == true &&
                runFileTrans == false)
            {
                runFileTrans = true;
                if (transType == TransType.Download)
                    RunDownload();

                if (transType == TransType.Upload)
                    RunUpload();
            }
        }

        private void webClient_UploadFileCompleted(object sender, UploadFileCompletedEventArgs e)
        {
            if (e.Cancelled == true || e.Error != null)
            {
                DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            
            Close();
        }

        private void webClient_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Cancelled == true || e.Error != null)
            {
                DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            
            Close();
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        // Download
        private void RunDownload()
        {
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(webClient_DownloadFileCompleted);

#if DEBUG
                Logger.LogInfo("Request Uri : {0}", Uri.OriginalString);
#endif
                webClient.DownloadFileAsync(Uri, LocalPath);
            }
        }

        // Upload
        private void RunUpload()
        {
            using (WebClient webClient = new WebClient())
            {
                webClient.UploadProgressChanged += new UploadProgressChangedEventHandler(webClient_UploadProgressChanged);
                webClient.UploadFileCompleted += new UploadFileCompletedEventHandler(webClient_UploadFileCompleted);
#if DEBUG
                Logger.LogInfo("Upload Request Uri : {0}", Uri.OriginalString);
#endif
                webClient.UploadFileAsync(Uri, LocalPath);
            }
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 0);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(334, 32);
            this.progressBar.TabIndex = 0;
            this.progressBar.UseWaitCursor = true;
            // 
            // FileTransferDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(334, 31);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileTransferDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Yandex.Disk";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
