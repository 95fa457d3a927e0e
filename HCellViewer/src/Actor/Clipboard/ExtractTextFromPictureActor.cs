/*
 * Runs text recognition on the current selection: it takes a bitmap handle from the document,
 * passes it to the OCR manager for import, then frees the handle and returns the recognition
 * result.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using BriraTor;

namespace Hcl.Actor.Clipboard
{
    /// <summary>
    /// 그림 요소에서 텍스트 추출
    /// </summary>
    internal class ExtractTextFromPictureActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return result;
            }

            IntPtr hBitmap = frame.DocProxy.GetSelectedBitmapHandle();

            result = OcrManager.Instance.ImportTextFromBitmap(HclApp.ControlEngine, hBitmap);

            // The GDI handle is freed as soon as the OCR call returns, so it must not be used
            // after this line.
            NativeMethods.DeleteObject(hBitmap);

            return result;
        }
    }
}
