using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace TalretecFinder.Dlg
{
    /// <summary>
    /// Product information of the finder: version, program and user data folders, licence text.
    /// </summary>
    sealed class AboutDlg : Dialog
    {
        private bool disposed;

        public AboutDlg(Engine engine)
            : base(engine, "hncfinder_about_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            // A repeated Dispose call returns here, so base.Dispose runs only on the first call.
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Each control is filled when the layout has it.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The type pattern skips this step when the control is missing or is not a Label; the
            // same holds for each lookup below.
            if (Find("IDC_Logo", true) is Label logo)
            {
                logo.Image = Engine.ImageManager.GetImage("lg_appicon.xaml");
            }

            if (Find("IDC_ProductVersion", true) is Label productVersion)
            {
                // The version shown is the file version of the running executable.
                productVersion.Caption = Engine.StringManager.GetString("IDS_ProductVersion") + " " +
                    Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion;
            }

            if (Find("IDC_AppFolder", true) is Edit appFolder)
            {
                appFolder.Text = AppDomain.CurrentDomain.BaseDirectory;
            }

            if (Find("IDC_UserDataFolder", true) is Edit userDataFolder)
            {
                // The appended separator gives a trailing slash, for example
                // "%APPDATA%\TALRETEC\".
                userDataFolder.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TALRETEC") +
                    Path.DirectorySeparatorChar;
            }

            if (Find("IDC_CopyrightInfo", true) is Edit copyrightInfo)
            {
                // The NotForSale option selects the trial licence wording.
                StringBuilder text = new StringBuilder();
                text.Append(Engine.StringManager.GetString(Engine.Framework.IsOption("NotForSale") ?
                    "IDS_UseContractContents_Trial" : "IDS_UseContractContents_Fullversion"));
                text.Append(Environment.NewLine);
                text.Append(Engine.StringManager.GetString("IDS_Copyright"));
                copyrightInfo.Text = text.ToString();
            }
        }
    }
}
