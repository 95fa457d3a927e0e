/*
 * Checks a checkable widget only when the current frame's status bar visibility is Show; Collapse
 * or any other value unchecks it.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class ToggleStatusBarUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            AttrType.Visibility visiblilty = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusBarVisibility;
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = visiblilty == AttrType.Visibility.Show;
        }
    }
}
