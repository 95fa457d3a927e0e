/*
 * Sets a checkable widget's check mark from the current frame's IsDocTabArea value; widgets that
 * are not checkable are left untouched.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class DocTabUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecCheckable checkable = widget as ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsDocTabArea;
        }
    }
}
