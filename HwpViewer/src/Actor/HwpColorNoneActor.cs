/*
 * Clears this action's color by reporting a null color to the current frame, which must exist; it
 * always returns true.
 */
using Talretec.Controls;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpColorNoneActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrameWidgetEventHandleHelper.OnColorChange(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy, null, ActionId);

            return true;
        }
    }
}
