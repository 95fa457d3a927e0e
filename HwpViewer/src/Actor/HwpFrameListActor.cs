/*
 * Forwards the selected index of a List sender to the current frame for this action, or returns
 * false for any other sender.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpFrameListActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrame hwpFrame= HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            List listBox = args.Sender as List;
            if (listBox == null)
                return false;

            HwpFrameWidgetEventHandleHelper.OnListChange(hwpFrame.FrameProxy, listBox.SelectedIndex, ActionId);

            return true;
        }
    }
}
