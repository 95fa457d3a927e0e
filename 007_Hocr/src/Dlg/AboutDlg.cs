using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hocr.Dlg
{
    internal sealed class AboutDlg : Dialog
    {
        /// <summary>
        /// Guards Dispose so the base dialog is disposed once, even if Dispose is called again.
        /// </summary>
        private bool disposed = false;

        // construct
        public AboutDlg(Engine engine) :
        base(engine, "hocr_about_dlg.xml")
        {

        }

        // dispose
        protected override void Dispose(bool disposing)
        {
            if (disposed == true)
                return;

            base.Dispose(disposing);

            disposed = true;
        }

        // init dlg
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // init logo
            Label logo = Find("IDC_Logo", true) as Label;
            // Each lookup returns early when its control is missing, so every later field stays
            // unset as well.
            if (logo == null)
                return;

            logo.Image = HocrApp.ControlEngine.ImageManager.GetImage("lg_appicon.png", ImageCategory.Default);

            // init product version
            Label hasVersionInfo = Find("IDC_ProductVersion", true) as Label;
            if (hasVersionInfo == null)
                return;

            var sbVersion = new StringBuilder();
            sbVersion.Append(HocrApp.StringManager.GetString("IDS_ProductVersion"));
            sbVersion.Append(" ");
            // The version line is the localized label, a space, then the file version of the
            // process's main module.
            sbVersion.Append(Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion);

            hasVersionInfo.Caption = sbVersion.ToString();

            // init App폴더 경로
            Edit edtAppPath = Find("IDC_AppFolder", true) as Edit;
            if (edtAppPath == null)
                return;

            edtAppPath.Text = AppDomain.CurrentDomain.BaseDirectory;

            // init User폴더 경로
            Edit edtUserPath = Find("IDC_UserDataFolder", true) as Edit;
            if (edtUserPath == null)
                return;

            edtUserPath.Text = GetUserDataFolder();

            // copyright
            Edit hasCrInfo = Find("IDC_CopyrightInfo", true) as Edit;
            if (hasCrInfo == null)
                return;
            sbVersion.Clear();
            sbVersion.Append(HocrApp.StringManager.GetString("IDS_UseContractContents_Fullversion"));
            sbVersion.Append(Environment.NewLine);
            sbVersion.Append(HocrApp.StringManager.GetString("IDS_Copyright"));

            hasCrInfo.Text = sbVersion.ToString();
        }


        /// <summary>
        /// Returns the application data path with a VendorData subfolder and a trailing separator.
        /// </summary>
        private string GetUserDataFolder()
        {
            var sbAppDataPath = new StringBuilder();
            sbAppDataPath.Append(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            sbAppDataPath.Append(Path.DirectorySeparatorChar);
            sbAppDataPath.Append("VendorData");
            sbAppDataPath.Append(Path.DirectorySeparatorChar);

            return sbAppDataPath.ToString();
        }
    }
}
