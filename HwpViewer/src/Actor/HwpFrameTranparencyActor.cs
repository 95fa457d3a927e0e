/*
 * Sends a slider's position to the current frame as a transparency value; Cur is truncated to int,
 * so 37.8 becomes 37. Non-slider senders return false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpFrameTranparencyActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrame hwpFrame= HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            Slider numberEditable = args.Sender as Slider;
            if (numberEditable != null)
            {
                HwpFrameWidgetEventHandleHelper.OnTranparencyChange(hwpFrame.FrameProxy, (int)numberEditable.Cur, ActionId);
                return true;
            }
			
            return false;
        }
    }
}
