/*
 * Abstract file dialog for the cloud office drive, built on the remote folder dialog. The root
 * path and the drive check come from a fresh NetfficeUtilProxy on each call, and the last folder
 * is kept in the proxy's static LastDirPath, so it carries across dialog instances. The dialog
 * type sets save mode in the base and decides whether the password and save option buttons appear.
 * Those buttons are found in OnInit and re-enabled whenever the file type or the folder changes.
 * Their clicks go to the abstract handlers a subclass supplies, and Dispose unhooks them.
 */
using System;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Opens from or saves to the cloud office drive. For saving it offers a document password
    /// (IDC_Password) and save options (IDC_SaveOption), whose handling the app supplies.
    /// </summary>
    public abstract class CommonNetfficeFileDlg : RemoteFolderFileDlg
    {
        /// <summary>
        /// Each alias equals one of the two base values, so a check against NetfficeSaveAsDlg also
        /// matches NFDLG_SaveFile and NetfficeDlgType_SaveAs.
        /// </summary>
        public enum NetfficeDlgType
        {
            NetfficeOpenDlg = 0,
            NetfficeSaveAsDlg = 1,
            NFDLG_OpenFile = NetfficeOpenDlg,
            NFDLG_SaveFile = NetfficeSaveAsDlg,
            NetfficeDlgType_Open = NetfficeOpenDlg,
            NetfficeDlgType_SaveAs = NetfficeSaveAsDlg,
        }

        protected NetfficeDlgType netfficeType;
        protected Button passwordButton;
        protected Button saveOptionButton;
        private bool disposed;

        /// <summary>
        /// The base receives true as its save flag only for the save-as type.
        /// </summary>
        protected CommonNetfficeFileDlg(Engine engine, NetfficeDlgType type)
            : base(engine, "common_netffice_file_dlg.xml", type == NetfficeDlgType.NetfficeSaveAsDlg)
        {
            netfficeType = type;
        }

        /// <summary>
        /// The app's document password dialog.
        /// </summary>
        public abstract void OnPasswordButton();

        /// <summary>
        /// The app's save options of the selected file type.
        /// </summary>
        public abstract void OnSaveOptionButton();

        /// <summary>
        /// Whether the drive can be used now (signed in and not busy); when it cannot, the user
        /// has been told.
        /// </summary>
        public bool IsUsable()
        {
            // The proxy is disposed when the call returns, even if it throws.
            using (NetfficeUtilProxy netffice = new NetfficeUtilProxy())
            {
                return netffice.IsUsable();
            }
        }

        protected override string GetRootPath()
        {
            using (NetfficeUtilProxy netffice = new NetfficeUtilProxy())
            {
                return netffice.GetNetfficeDriveRootPath();
            }
        }

        protected override string GetLastFolder()
        {
            return NetfficeUtilProxy.LastDirPath;
        }

        protected override void SetLastFolder(string folder)
        {
            NetfficeUtilProxy.LastDirPath = folder;
        }

        public override void OnInit()
        {
            // Once the password button has been found, later calls skip the lookup and
            // subscription; the visibility below is applied on every call.
            if (passwordButton == null)
            {
                passwordButton = Find("IDC_Password") as Button;
                saveOptionButton = Find("IDC_SaveOption") as Button;
                if (passwordButton != null)
                {
                    passwordButton.Commanding += new EventHandler(passwordButton_Commanding);
                }
                if (saveOptionButton != null)
                {
                    saveOptionButton.Commanding += new EventHandler(saveOptionButton_Commanding);
                }
            }

            // Password and options are for saving only.
            AttrType.Visibility visibility = netfficeType == NetfficeDlgType.NetfficeSaveAsDlg ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            if (passwordButton != null)
            {
                passwordButton.Visibility = visibility;
            }
            if (saveOptionButton != null)
            {
                saveOptionButton.Visibility = visibility;
            }

            base.OnInit();
        }

        public override void OnSelectionChangedFileTypeCombo(object sender, EventArgs e)
        {
            base.OnSelectionChangedFileTypeCombo(sender, e);
            OnChangedFileTypeComboIndex();
        }

        /// <summary>
        /// Enables the password (not in the root folder) and, for PDF, the save options.
        /// </summary>
        public virtual void OnChangedFileTypeComboIndex()
        {
            // In the open dialog the buttons are collapsed, so their enabled state is left alone.
            if (netfficeType != NetfficeDlgType.NetfficeSaveAsDlg)
            {
                return;
            }

            int index = GetFileTypeComboSelectedIndex();
            // An index outside the extension list gives an empty string, which enables the
            // password (outside the root folder) and disables the save options. For example, an
            // entry containing ".pdf" disables the password and enables the save options, while a
            // ".docx" entry in a subfolder enables only the password.
            string exts = index >= 0 && index < GetSupportedExtList().Count ? GetSupportedExtList()[index] : string.Empty;
            if (passwordButton != null)
            {
                passwordButton.IsEnabled = exts.Contains(".pdf") == false && IsRootDir == false;
            }
            if (saveOptionButton != null)
            {
                saveOptionButton.IsEnabled = exts.Contains(".pdf");
            }
        }

        /// <summary>
        /// The password depends on the folder too.
        /// </summary>
        protected override void OnFolderChanged()
        {
            base.OnFolderChanged();
            OnChangedFileTypeComboIndex();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (passwordButton != null)
                {
                    // A new delegate for the same instance method compares equal, so this removes
                    // the handler added in OnInit.
                    passwordButton.Commanding -= new EventHandler(passwordButton_Commanding);
                    passwordButton = null;
                }
                if (saveOptionButton != null)
                {
                    saveOptionButton.Commanding -= new EventHandler(saveOptionButton_Commanding);
                    saveOptionButton = null;
                }
            }

            base.Dispose(disposing);
            // The flag is set after the base has disposed, and the early return above makes a
            // second Dispose do nothing.
            disposed = true;
        }

        private void passwordButton_Commanding(object sender, EventArgs e)
        {
            OnPasswordButton();
        }

        private void saveOptionButton_Commanding(object sender, EventArgs e)
        {
            OnSaveOptionButton();
        }
    }
}
