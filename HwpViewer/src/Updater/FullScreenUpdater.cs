/*
 * Checks a checkable widget only when the current frame's window state is Maximized; Normal or
 * Minimized leave it unchecked.
 */
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class FullScreenUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            bool maximumStacked = false;
            // Any state other than Maximized keeps maximumStacked false.
            if (System.Windows.WindowState.Maximized == HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindowState)
            {
                maximumStacked = true;
            }

            Talretec.Foundation.Interface.ITalretecCheckable checkable = widget as Talretec.Foundation.Interface.ITalretecCheckable;
            if (checkable != null)
                checkable.IsChecked = maximumStacked;
        }
    }
}
