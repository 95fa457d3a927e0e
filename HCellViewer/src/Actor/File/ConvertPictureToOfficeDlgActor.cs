using System;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Hcl;
using Hcl.Define;

namespace Hcl.Actor.File
{
    /// <summary> 
    /// Hcell 에서 Picture to Office 기능의 UI 액터
    /// 
    /// [Picture to Office]
    /// </summary>
    internal class ConvertPictureToOfficeDlgActor : HclFrameActor
    {
        protected override bool OnRun (RunEventArgs args)
        {
            // The dialog name selects conversion to XLSX; a false result from OCR is passed
            // through as failure.
            if (!OcrManager.Instance.ExcuteHocr(HclApp.ControlEngine, OcrConversionSettingsDlg.Type.OpenType_Picture, "ConvertToXLSXDlg"))
                return false;

            return true;
        }
    }
}
