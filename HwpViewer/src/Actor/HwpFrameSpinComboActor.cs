/*
 * Forwards a spin combo change to the current frame and adds an up or down direction when the
 * command type is an expand step; Check commands and non-SpinCombo senders return false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpFrameSpinComboActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrame hwpFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            SpinCombo spinCombo = args.Sender as SpinCombo;

            if (spinCombo == null)
                return false;

            // expand up/down
			if (args.CommandType == CommandType.Check)
				return false;
			
			// ExpandDown and MouseCapturedExpandDown both map to SpinDir.Down; Up is paired the
			// same way.
			if (args.CommandType == CommandType.ExpandDown || args.CommandType == CommandType.MouseCapturedExpandDown)
			{
				HwpFrameWidgetEventHandleHelper.OnSpinComboSelChange(hwpFrame.FrameProxy, spinCombo, ActionId, (int)HwpDefine.SpinDir.Down);
			}
			else if (args.CommandType == CommandType.ExpandUp || args.CommandType == CommandType.MouseCapturedExpandUp)
			{
				HwpFrameWidgetEventHandleHelper.OnSpinComboSelChange(hwpFrame.FrameProxy, spinCombo, ActionId, (int)HwpDefine.SpinDir.Up);
			}
			else
			{
				// Every other command type uses the overload without a direction.
				HwpFrameWidgetEventHandleHelper.OnSpinComboSelChange(hwpFrame.FrameProxy, spinCombo, ActionId);
			}
            return true;
        }
    }
}
