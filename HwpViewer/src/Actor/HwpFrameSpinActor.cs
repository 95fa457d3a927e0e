/*
 * Turns a spin widget's command into a spin change on the current frame: expand-down and expand-up
 * pass an explicit direction, a Check command is ignored, and other commands forward the spin with
 * no direction.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hwp.Dlg;
using HwpAppModule;
using HwpDialogModule;

namespace Hwp.Actor
{
    internal class HwpFrameSpinActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            // The frame is not null-checked here, so running this actor needs a current frame.
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			
            Spin spin = args.Sender as Spin;
            if (spin == null)
                return false;
			
			// expand up/down
			if (args.CommandType == CommandType.Check)
				return false;
			
			if (args.CommandType == CommandType.ExpandDown)
			{
				HwpFrameWidgetEventHandleHelper.OnSpinChange(hwpFrame.FrameProxy, spin, ActionId, (int)HwpDefine.SpinDir.Down);
			}
			else if (args.CommandType == CommandType.ExpandUp)
			{
				HwpFrameWidgetEventHandleHelper.OnSpinChange(hwpFrame.FrameProxy, spin, ActionId, (int)HwpDefine.SpinDir.Up);
			}
			else
			{
				HwpFrameWidgetEventHandleHelper.OnSpinChange(hwpFrame.FrameProxy, spin, ActionId);
			}
            return true;
        }
    }
}
