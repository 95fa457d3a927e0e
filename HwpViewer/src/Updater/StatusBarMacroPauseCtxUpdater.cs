/*
 * For a Button widget, takes the caption from the string manager's macro-pause status bar entry
 * and checks it when the "MacroPause" status item is visible; other widgets are ignored.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class StatusBarMacroPauseCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button wgt = widget as Button;
            if (wgt != null)
            {
                wgt.Caption = HwpApp.StringManager.GetFormatString("HWPAID_INDICATOR_MACRO_PAUSE", ContainerType.StatusBar);
                wgt.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager
                .GetVisible("MacroPause");
            }
        }
    }
}
