using Talretec.Controls;
using Talretec.Office.Dlg;

using static Hwp.Dlg.HwpDef;
using System;

namespace Hwp.Actor
{
    /// <summary>
    /// 사진을 오피스 문서 형식으로 변환
    /// </summary>
    class ConvertPictureToOfficeDlgActor : HwpFrameActor
    {
        /// <summary>
        /// Only forwards the OCR manager's result; dialogs and conversion happen there.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // 실제로 OCR을 처리하는 메소드를 호출
            bool bRes = OcrManager.Instance.ExcuteHocr(HwpApp.ControlEngine, OcrConversionSettingsDlg.Type.CONVERT_TO_DRAMEZA_OFFICE_FILE, "ConvertToHWPDlg");
            if (bRes == false)
                return false;

            return true;
        }
    }
}
