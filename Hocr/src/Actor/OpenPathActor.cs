/*
 * Opens the current save folder; when OcrUtil.ExcuteDirectory reports failure, a warning is shown
 * and the command returns false.
 */
using Talretec.Office.Dlg;

namespace Hocr.Actor
{
    class OpenPathActor : HocrActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            
            if (!OcrUtil.ExcuteDirectory(OcrManager.Instance.SavePath))
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_FILE_NOT_FOLDER", false), "", Talretec.Controls.Framework.MB_OK);

                return false;
            }
            return true;
        }
    }
}
