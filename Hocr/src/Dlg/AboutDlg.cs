using System;
using System.IO;
using System.Text;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hocr.View;
using System.Diagnostics;

namespace Hocr.Dlg
{
    sealed class AboutDlg : Dialog
    {
        #region field

        private bool disposed;

        #endregion //field

        #region constructors
        /// <summary>
        /// Only passes the engine and the layout file name to Dialog; all control filling happens
        /// later in OnInitDialog.
        /// </summary>
        public AboutDlg(Engine engine)
            : base(engine, "hocr_about_dlg.xml")
        {
        }
        #endregion //constructors

        #region implement abstract method from Dialog
        protected override void Dispose(bool disposing)
        {
            // Guards against a second Dispose so the base class is disposed only once.
            if (disposed)
            {
                return;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        protected override void OnInitDialog()
        {
            // The base call runs first so the controls from the layout exist before Find looks
            // them up.
            base.OnInitDialog();
            
            Label logo = Find("IDC_Logo", true) as Label;
            // An early return here leaves every later field unfilled, so a control added to the
            // layout should be filled after the ones it does not depend on.
            if (logo == null)
            {
                return;
            }

            logo.Image = HocrApp.ControlEngine.ImageManager.GetImage("lg_appicon.xaml");

            Label productVersion = Find("IDC_ProductVersion", true) as Label;
            if (productVersion == null)
            {
                return;
            }
            StringBuilder versionInfoText = new StringBuilder();
            versionInfoText.Append(HocrApp.StringManager.GetString("IDS_ProductVersion"));
            versionInfoText.Append(" ");
            // The caption becomes the localized label, one space, then the file version of the
            // executable.
            versionInfoText.Append(Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion);
            productVersion.Caption = versionInfoText.ToString();

            Edit appFolder = Find("IDC_AppFolder", true) as Edit;
            if (appFolder == null)
            {
                return;
            }
            appFolder.Text = AppDomain.CurrentDomain.BaseDirectory;

            Edit userDataFolder = Find("IDC_UserDataFolder", true) as Edit;
            if (userDataFolder == null)
            {
                return;
            }
            userDataFolder.Text = GetUserDataFolder();

            Edit copyrightInfo = Find("IDC_CopyrightInfo", true) as Edit;
            if (copyrightInfo == null)
            {
                return;
            }
            versionInfoText.Clear();
            string UseContractText = string.Empty;

            // Picks the trial text only when the NotForSale option is set; otherwise the
            // full-version text is used.
            if (Engine.Framework.IsOption("NotForSale") == true)
            {
                UseContractText = HocrApp.StringManager.GetString("IDS_UseContractContents_Trial");
            }
            else
            {
                UseContractText = HocrApp.StringManager.GetString("IDS_UseContractContents_Fullversion");
            }

            versionInfoText.Append(UseContractText);
            versionInfoText.Append(Environment.NewLine);
            versionInfoText.Append(HocrApp.StringManager.GetString("IDS_Copyright"));
            copyrightInfo.Text = versionInfoText.ToString();
        }

        #endregion //implement abstract method from Dialog
        
        #region private method

        /// <summary>
        /// Builds the roaming ApplicationData path plus a fixed subfolder, always ending with a
        /// directory separator so the text reads as a folder.
        /// </summary>
        private string GetUserDataFolder()
        {
            StringBuilder userDataFolder = new StringBuilder();
            userDataFolder.Append(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            userDataFolder.Append(Path.DirectorySeparatorChar);
            userDataFolder.Append("TALRETEC");
            userDataFolder.Append(Path.DirectorySeparatorChar);

            return userDataFolder.ToString();
        }

        #endregion //private method

    }
}
