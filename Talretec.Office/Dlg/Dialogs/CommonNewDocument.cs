using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's "new document" page: the app fills docList with the blank document and its
    /// templates. "Open template" (IDC_OpenTemplate) lets the user pick a template file, which
    /// goes to OnOk_Open.
    /// </summary>
    public abstract class CommonNewDocument : LauncherBodyPanel
    {
        /// <summary>
        /// Set when a template was downloaded, so the page refreshes its list the next time it
        /// shows.
        /// </summary>
        public static bool NeedUpdate { get; set; }

        /// <summary>
        /// The list of documents to start from (IDC_DocList).
        /// </summary>
        protected List docList;

        private Button openTemplateButton;
        private bool disposed;

        protected CommonNewDocument(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        protected override void OninitPanel()
        {
            base.OninitPanel();

            docList = Find("IDC_DocList") as List;

            openTemplateButton = Find("IDC_OpenTemplate") as Button;
            if (openTemplateButton != null)
            {
                openTemplateButton.Commanding += new EventHandler(openTemplateButton_Commanding);
            }
        }

        /// <summary>
        /// A document is opened from the page: the launcher closes; the app opens the file.
        /// </summary>
        protected virtual void OnOk_Open(string filePath)
        {
            if (Engine.FrameSite != null && Engine.FrameSite.CurrentFrame != null && Engine.FrameSite.CurrentFrame.Launcher != null)
            {
                Engine.FrameSite.CurrentFrame.Launcher.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (openTemplateButton != null)
                {
                    openTemplateButton.Commanding -= new EventHandler(openTemplateButton_Commanding);
                    openTemplateButton = null;
                }
                docList = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void openTemplateButton_Commanding(object sender, EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Title = Engine.StringManager.GetString("IDS_OpenTemplate", false);
            dialog.CheckFileExists = true;
            if (dialog.ShowDialog() == true && string.IsNullOrEmpty(dialog.FileName) == false)
            {
                OnOk_Open(dialog.FileName);
            }
        }
    }
}
