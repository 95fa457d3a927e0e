/*
 * Sets a checkable widget's check mark to whether the current frame shows its vertical ruler;
 * other widgets are ignored.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using static Hwp.Dlg.HwpDef;

namespace Hwp.Updater
{
    class VertRulerUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = frame.IsVisibleRuler(Orientation.Vertical);
        }
    }
}
