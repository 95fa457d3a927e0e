using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI.Addin;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The launcher's contents store page (a web page). A downloaded form is opened with
    /// OpenTemplate.
    /// </summary>
    public class ContentsDownloadPanel : LauncherBodyPanel
    {
        private const int WM_NOTIFY_DOWNLOAD = 1129;

        private WebViewerEx viewer;
        private string specificUrl;
        private bool disposed;

        public ContentsDownloadPanel(Engine engine)
            : base(engine, null)
        {
        }

        /// <summary>
        /// The store page to show (e.g. one category); the framework's store address when unset.
        /// </summary>
        public string SpecificUrl
        {
            get { return string.IsNullOrEmpty(specificUrl) ? Engine.PathManager.DramezaAssetServerUrl : specificUrl; }
            set { specificUrl = value; }
        }

        /// <summary>
        /// Creates the web view of the page.
        /// </summary>
        protected override void OninitPanel()
        {
            base.OninitPanel();

            viewer = WebViewerEx.Create(Engine, SpecificUrl);
            viewer.Id = "IDC_ContentsDownloadView";
            viewer.RegisterOnMessage(OnViewerMessage);
            ContentView = viewer;
        }

        /// <summary>
        /// Shows the page of SpecificUrl again (a panel shown before goes back to its start).
        /// </summary>
        protected void InitCaterotyUrl()
        {
            if (viewer != null)
            {
                viewer.LoadUrl(SpecificUrl);
            }
        }

        /// <summary>
        /// Opens the first downloaded form that has a file.
        /// </summary>
        public virtual void OnDownloadComplete(IList<DownloadInfo> items)
        {
            foreach (DownloadInfo item in items)
            {
                if (item.IsForm && string.IsNullOrEmpty(item.savePath) == false)
                {
                    OpenTemplate(item.savePath);
                    return;
                }
            }
        }

        /// <summary>
        /// Closes the launcher and opens the downloaded template with the program Windows
        /// associates with it.
        /// </summary>
        public virtual void OpenTemplate(string savePath)
        {
            if (string.IsNullOrEmpty(savePath) || System.IO.File.Exists(savePath) == false)
            {
                return;
            }

            if (Engine.FrameSite != null && Engine.FrameSite.CurrentFrame != null && Engine.FrameSite.CurrentFrame.Launcher != null)
            {
                Engine.FrameSite.CurrentFrame.Launcher.Close();
            }
            Process.Start(new ProcessStartInfo(savePath) { UseShellExecute = true });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                viewer = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// The page's download notice: lParam (in the JSON result) points to the JSON of the
        /// downloads, valid only during this call.
        /// </summary>
        private void OnViewerMessage(string frameId, int msg, string json)
        {
            if (msg != WM_NOTIFY_DOWNLOAD || string.IsNullOrEmpty(json))
            {
                return;
            }

            long lParam;
            try
            {
                JObject result = JObject.Parse(json);
                string data = (string)result[AddinJsonKey.Result];
                if (string.IsNullOrEmpty(data))
                {
                    return;
                }
                lParam = (long)JObject.Parse(data)["Item2"];
            }
            catch (JsonException)
            {
                return;
            }
            if (lParam == 0)
            {
                return;
            }

            IList<DownloadInfo> items = DownloadInfo.Parse(Marshal.PtrToStringUni(new IntPtr(lParam)));
            if (items.Count > 0)
            {
                OnDownloadComplete(items);
            }
        }
    }
}
