/*
 * Asks the user for one image file through an explorer-style open dialog and hands the chosen path
 * to the manager to load.
 */
using Talretec.Controls;
using AlbeNia;

namespace Hocr.Actor
{
    internal class OpenDlgActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The dialog needs the framework's string site; without it the command fails before
            // any dialog appears.
            IStringSiteCli iIHPCStrCli = HocrApp.ControlEngine.Framework as IStringSiteCli;
            if (iIHPCStrCli == null)
                return false;

            ExplorerStyleFileDlg tmpOpenFileDlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.DIALOG_OPEN, iIHPCStrCli);
            tmpOpenFileDlg.SetAllowMultiSelect(false);

            tmpOpenFileDlg.SetTitle(HocrApp.StringManager.GetString("IDS_OpenDlg"));

            // OpenDlg필터 수정
            tmpOpenFileDlg.SetFilter(HocrApp.StringManager.GetString("IDS_OcrImageFilter"));

            // Drag & Drop 기능 비활성화
            HocrApp.Instance.FrameWindow.AllowDrop = false;
            // Drag and drop on the frame is off only while the dialog is open, and it is turned
            // back on whatever the user chooses.
            bool isSuccess = tmpOpenFileDlg.ShowDialog(HocrApp.Instance.FrameWindow.GetWindowHandle());

            HocrApp.Instance.FrameWindow.AllowDrop = true;

            if (isSuccess == false)
            {
                tmpOpenFileDlg.Dispose();
                return false;
            }

            // @오픈 이미지

            isSuccess = HocrManager.Instance.OpenImage(tmpOpenFileDlg.GetPathName());
            // Disposed here and in the cancel branch, because the dialog is not in a using block.
            tmpOpenFileDlg.Dispose();

            if (isSuccess == false)
                return false;

            return true;
        }

    }
}
