/*
 * Forwards a combo box selection change to the current frame for this action; returns false when
 * the sender is not a Combo.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpFrameComboActor : HwpFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            HwpFrame hwpFrame= HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            Combo comboBox = args.Sender as Combo;
            if (comboBox == null)
                return false;

            HwpFrameWidgetEventHandleHelper.OnComboBoxSelChange(hwpFrame.FrameProxy, comboBox, ActionId);

            return true;
        }
    }
}
