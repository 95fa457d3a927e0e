/*
 * Checks a checkable widget when both rulers are visible, unchecks it when both are hidden, and
 * sets it to null, indeterminate, when only one is shown.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using static Hwp.Dlg.HwpDef;

namespace Hwp.Updater
{
    class ShowRulerUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
            {
                bool horzRuler = frame.IsVisibleRuler(Orientation.Horizontal);
                bool vertRuler = frame.IsVisibleRuler(Orientation.Vertical);

                // For example, a visible horizontal ruler with a hidden vertical one gives null.
                if (horzRuler != vertRuler)
                    checkable.IsChecked = null;
                else
                    checkable.IsChecked = horzRuler;
            }
        }
    }
}
