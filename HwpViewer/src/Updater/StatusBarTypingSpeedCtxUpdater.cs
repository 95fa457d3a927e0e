/*
 * Updates the typing-speed status bar entry: the widget is collapsed when either disabling option
 * is on, otherwise a RightCaptionButton gets its caption and check state, and the matching status
 * bar button is refreshed with Update(-1).
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class StatusBarTypingSpeedCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // 옵션을 적용한다.
            widget.Visibility = HwpApp.Framework.IsOption("DisableTypingNumber") || HwpApp.Framework.IsOption("DisableOnlineService")
                ? AttrType.Visibility.Collapse : widget.Visibility;
            // The assignment above only ever collapses; if neither option is set the widget keeps
            // whatever visibility it had, including an earlier Collapse.
            if (widget.Visibility == AttrType.Visibility.Collapse)
                return;

            if (!(widget is RightCaptionButton))
                return;
            (widget as RightCaptionButton).Caption = HwpApp.StringManager.GetFormatString("IDS_StatusBarTypingSpeed", ContainerType.StatusBar);

            (widget as RightCaptionButton).IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager
                .GetVisible("TypingSpeed");

            Talretec.Foundation.Interface.ITalretecView itmTalretecView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarTypingSpeed", true);
            if (!(itmTalretecView is Button))
                return;

            // StatusBar 타수 정보 초기화
            Button statusTypeSpeed = itmTalretecView as Button;
            // While the item is hidden, it is marked visible just for the Update(-1) call and then
            // hidden again, so the shown state is unchanged afterwards.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("TypingSpeed") == false)
            {
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("TypingSpeed", true);
                statusTypeSpeed.Update(-1);
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("TypingSpeed", false);
            }
        }
    }
}
