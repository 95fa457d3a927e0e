using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The contents store page (templates, clip art, fonts) in a dialog. When a form has been
    /// downloaded the dialog closes and savePath names the file to open.
    /// </summary>
    public class ContentsDownloadDlg : WebViewDlg
    {
        /// <summary>
        /// The page's notice of finished downloads; lParam points to the JSON text.
        /// </summary>
        protected const int WM_NOTIFY_DOWNLOAD = 1129;

        /// <summary>
        /// The downloaded form to open, or null.
        /// </summary>
        public string savePath;

        private readonly List<DownloadInfo> downloaded = new List<DownloadInfo>();

        public ContentsDownloadDlg(Engine engine)
            : base(engine, engine.PathManager.DramezaAssetServerUrl, "common_web_dlg.xml")
        {
            string caption = engine.StringManager.GetString("IDS_DramezaAsset", ContainerType.Dialog, false);
            if (string.IsNullOrEmpty(caption) == false)
            {
                Caption = caption;
            }
            IsResizable = true;
        }

        /// <summary>
        /// The page to open (e.g. one store category); set before the dialog is shown.
        /// </summary>
        public string SpecificUrl
        {
            get { return Url; }
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    Url = value;
                }
            }
        }

        /// <summary>
        /// Everything downloaded while the dialog was open.
        /// </summary>
        public IList<DownloadInfo> Downloaded
        {
            get { return downloaded; }
        }

        /// <summary>
        /// Keeps the downloads; the first form with a file ends the dialog with it as savePath.
        /// </summary>
        public virtual void OnDownloadComplete(IList<DownloadInfo> items)
        {
            downloaded.AddRange(items);
            foreach (DownloadInfo item in items)
            {
                if (item.IsForm && string.IsNullOrEmpty(item.savePath) == false)
                {
                    savePath = item.savePath;
                    Close();
                    return;
                }
            }
        }

        protected override bool OnCheck()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return false;
            }

            EnableWebState state = HelpUtil.CheckEnableWeb(Engine, Url, "IDS_InternetCheck", "IDS_AppName", true);
            if (state != EnableWebState.Success)
            {
                if (state == EnableWebState.Fail)
                {
                    Engine.Framework.WarningMessage(Engine.StringManager.GetString("IDS_NETWORK_ERROR_OFFLINE", false), Engine.StringManager.AppName);
                }
                return false;
            }
            return base.OnCheck();
        }

        protected override IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_NOTIFY_DOWNLOAD && lParam != IntPtr.Zero)
            {
                IList<DownloadInfo> items = DownloadInfo.Parse(Marshal.PtrToStringUni(lParam));
                if (items.Count > 0)
                {
                    OnDownloadComplete(items);
                }
            }
            return base.WindowProc(hwnd, msg, wParam, lParam, ref handled);
        }
    }
}
