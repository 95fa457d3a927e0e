/*
 * Lets the user pick an existing folder as the save path; when the choice is accepted and short
 * enough, it is recorded through HocrManager.UpdateSavePathList.
 */
using System.Windows.Forms;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hocr.Actor
{
    class SelectPathActor : HocrActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            FolderBrowserDialog folderBrowserDlg = new FolderBrowserDialog();

            folderBrowserDlg.ShowNewFolderButton = false;
            folderBrowserDlg.Description = HocrApp.StringManager.GetString("IDS_FolderDlg", false);
            // The dialog opens at the current save path, and cancelling returns false and keeps
            // that path.
            folderBrowserDlg.SelectedPath = OcrManager.Instance.SavePath;

            if (folderBrowserDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            // Paths over 190 characters are refused with a warning, and the save path list is left
            // unchanged.
            if (folderBrowserDlg.SelectedPath.Length > 190)  //공유폴더 지원 중단( \\컴퓨터명\폴터명\폴더명 경로가 255자가 넘는 경우 hocr 출력 불가 )
            {
                string msg = HocrApp.StringManager.GetString("IDS_LimitedLengthMessage", false);
                HocrApp.Framework.WarningMessage(msg, "", Talretec.Controls.Framework.MB_OK);

                return false;
            }

            HocrManager.Instance.UpdateSavePathList(folderBrowserDlg.SelectedPath);

            return true;
        }
    }
}
