/*
 * Opens the user feedback page with the fourth product-info entry. Returns false when there is no
 * current frame, the frame has no UI helper, or product info is null or has fewer than four
 * entries.
 */
using HwpAppModule;
using HwpEngineWrapper;
using Talretec.Office.Util;
using System.Collections;

namespace Hwp.Actor
{
    class UserFeedbackDlgActor : HwpFrameActor

    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {

            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            if (frame.GetUIHelper() == null)
            {
                return false;
            }
            
            ArrayList lst = HwpAppModule.HwpNativeUtilFuncCaller.GetProductInfo();
            if (null != lst && lst.Count > 3)
            {
                OfficeUtil.DoUserFeedback(HwpApp.ControlEngine, lst[3].ToString());
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
