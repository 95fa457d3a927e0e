/*
 * Lets the user pick a save folder with a folder-picker dialog that starts at the current save
 * path, and records the choice in the manager's save path list.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Hocr.Actor
{
    class SelectPathActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            CommonOpenFileDialog openFileDlg = new CommonOpenFileDialog();

            // 기존 저장경로 설정
            openFileDlg.InitialDirectory = OcrManager.Instance.SavePath;
            openFileDlg.IsFolderPicker = true;
            openFileDlg.Multiselect = false;

            // 폴더 선택
            if (openFileDlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Folder paths longer than 190 characters are rejected with a warning and are not
                // stored.
                if (190 < openFileDlg.FileName.Length)
                {
                    string strMsg = HocrApp.StringManager.GetString("IDS_LimitedLengthMessage");

                    HocrApp.Framework.WarningMessage(strMsg);

                    return false;
                }

                HocrManager.Instance.UpdateSavePathList(openFileDlg.FileName);
            }
            else
            {
                // Cancelling returns false, so no framework update follows.
                return false;
            }

            return true;
        }

    }
}
