/*
 * In review-pane frame mode it opens the preview help page through the dialog-help helper; any
 * other mode gets the general office help. Always returns true.
 */
using Talretec.Controls;
using Talretec.Office.Util;
using Hwp.Dlg;

namespace Hwp.Actor
{
    class HelpDlgActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameMode == HwpDef.FrameModeFlag.FRAMEMODE_REVIEWPANE)
            {
                string help_name = "/file/preview/preview.htm";
                HelpUtil.DoDlgHelp(HwpApp.ControlEngine, help_name);
            }
            else
                OfficeUtil.DoHelp(HwpApp.ControlEngine);
            return true;
        }        
    }
}
