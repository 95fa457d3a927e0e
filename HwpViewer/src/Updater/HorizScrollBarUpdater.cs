/*
 * Mirrors the current frame's horizontal scroll bar visibility flag into a checkable widget's
 * check mark; non-checkable widgets are ignored.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class HorizScrollBarUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            bool visiblilty = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.HorizScrollBarVisibility;
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = visiblilty;
        }
    }
}
