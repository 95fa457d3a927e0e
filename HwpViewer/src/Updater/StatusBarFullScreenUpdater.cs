/*
 * Checks the status bar's full-screen button exactly when the frame window's state is Maximized.
 * Any other state leaves it unchecked, and widgets that are not Buttons are left untouched.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;

namespace Hwp.Updater
{
    class StatusBarFullScreenUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            bool bFullScreen = (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.GetWindowState() == System.Windows.WindowState.Maximized);

            if (widget is Button)
                (widget as Button).IsChecked = bFullScreen;
        }
    }
}
