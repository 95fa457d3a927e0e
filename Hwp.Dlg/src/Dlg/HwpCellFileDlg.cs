/*
 * Shows a file picker for importing cell data, pre-set to the last used folder and with two
 * checkbox options read from a per-version registry key under the current user. When the user
 * confirms, it saves the folder in a static field shared by all instances, writes both checkbox
 * states back to the registry and stores the first selected path in the parameter set. It returns
 * false when either input is null or the dialog is cancelled.
 */
using System;
using Talretec.Controls;
using Hwp.XControl;
using System.Windows.Controls;
using System.Windows;
using BriraTor;
using Talretec.Foundation;
using Microsoft.Win32;

namespace Hwp.Dlg
{
    public class HwpCellFileDlg
    {
        public static string ExistFileDlgRecentFolder = string.Empty;
        public bool ShowFileDialog(ref TalretecParameterSet set, Engine Engine, IntPtr handle)
        {
            if (set == null || Engine == null)
                return false;

            string str = Engine.StringManager.GetString("IDS_NXL_FILTER", false);
            string id = Engine.PathManager.VersionName;
            // Puts a dot before the last character, so a version name of "96" becomes the key
            // "9.6".
            id = id.Insert(id.Length - 1, ".").ToString();
            RegistryKey HwpDlgKey = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("TALRETEC").CreateSubKey("Hwp").CreateSubKey(id).CreateSubKey("ImportCellData");
            // Defaults to 1 (checked) when the value is absent; the cast expects a DWORD value.
            int rowHeader = (int)HwpDlgKey.GetValue("RowHeader", 1);
            int create = (int)HwpDlgKey.GetValue("AutoCreateDocument", 1);
            FileDlg Filedlg = new FileDlg(Engine, AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.filePickerDlg, "", str);
            // These check ids must match the ids read back after the dialog closes.
            Filedlg.AddCheck(0x00000066, Engine.StringManager.GetString("IDS_ImportCellData_AutoCreateDocument", false), create == 1 ? true : false);
            Filedlg.AddCheck(0x00000065, Engine.StringManager.GetString("IDS_ImportCellData_RowHeader", false), rowHeader == 1 ? true : false);
            Filedlg.SetFolder(ExistFileDlgRecentFolder);
            if (!Filedlg.ShowDialog(handle))
            {
                return false;
            }

            ExistFileDlgRecentFolder = Filedlg.GetFolder();
            HwpDlgKey.SetValue("RowHeader", Filedlg.GetCheckButtonState(0x00000065), RegistryValueKind.DWord);
            HwpDlgKey.SetValue("AutoCreateDocument", Filedlg.GetCheckButtonState(0x00000066), RegistryValueKind.DWord);

            string path = Filedlg.GetPathName(0);
            set.SetString(16384, path);
            return true;
        }
    }
}
