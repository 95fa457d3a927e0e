namespace Hcl.Updater.View
{
    using Data = Talretec.Controls.Data;
    using System;
    using System.Collections.Generic;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// Button의 하위 버튼 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FreezePanesButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            // Enabled only while the frame reports that this action is enabled; with no frame it
            // is disabled.
            return frame.IsEnabledAction(54289);
        }
    }

    /// <summary>
    /// FixRow1 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixR1Updater : HclActionUpdater
    {
    }

    /// <summary>
    /// FixColumn1 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixC1Updater : HclActionUpdater
    {
    }

    /// <summary>
    /// FixCell1 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixCell1Updater : HclActionUpdater
    {
    }

    /// <summary>
    /// FixSelectedRow 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixSelectedRowUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// FixSelectedColumn 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixSelectedColUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// FixSelectedCell 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FixSelectedCellUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// UnFreezePanes 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class UnFreezePanesUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// FreezePanes 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class FreezePanesUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// 시트 방향 설정 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SwitchSheetDirectionUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 셀과 연결된 수식선 표시 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class ToggleCellLineUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 수식바 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleRefCellUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 셀 행 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleSelectCellRowUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 셀 열 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleSelectCellColUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 행 열 머리 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleRowColHeaderUpdater : HclCheckableUpdater
    {
    }

    /// <summary>
    /// 수식바 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleShowRulerUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// 상태를 변경한다. (Override)
        /// </summary>
        /// <param name="widget">변경할 위젯</param>
        /// <param name="flag">플래그(예약)</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Widgets that are not checkable are left untouched.
            if (!(widget is Talretec.Foundation.Interface.ITalretecCheckable))
                return;

            (widget as ITalretecCheckable).IsChecked = OnIsChecked();
            (widget as ITalretecCheckable).IsEnabled = this.IsEnabled();
        }

        public bool IsEnabled()
        {
            bool enable = false;

            // The ruler can be used only in page layout view; Current is not null-checked here.
            if (HclApp.Instance.Current.DocProxy.IsPageLayoutViewMode())
            {
                enable = true;
            }

            return enable;
        }

    }

    /// <summary>
    /// 수식바 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleEquationUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// 상태를 변경한다. (Override)
        /// </summary>
        /// <param name="widget">변경할 위젯</param>
        /// <param name="flag">플래그(예약)</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Checked when the visibility equals the enum's default value; the widget is cast
            // without a type check.
            bool? check = HclApp.Instance.Current.LayoutManager.GetEqViewVisibility() == default(System.Windows.Visibility);
            (widget as Talretec.Foundation.Interface.ITalretecCheckable).IsChecked = check;
        }


        /// <summary>
        /// 활성화 상태를 반환한다.(오버라이드)
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53724);
        }
    }

    /// <summary>
    /// 상태 줄 표시 여부를 토글하는 역할을 한다.
    /// </summary>
    internal class ToggleStatusBarUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// 상태를 변경한다. (Override)
        /// </summary>
        /// <param name="widget">변경할 위젯</param>
        /// <param name="flag">플래그(예약)</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // 체크 표시 갱신
            if (widget.Engine.FrameSite.CurrentFrame.GetStatusBarVisibility() == Talretec.Foundation.Interface.AttrType.Visibility.Show)
                (widget as Talretec.Foundation.Interface.ITalretecCheckable).IsChecked = true;
            else
                (widget as Talretec.Foundation.Interface.ITalretecCheckable).IsChecked = false;
        }


        /// <summary>
        /// 활성화 상태를 반환한다.(오버라이드)
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53682);
        }
    }

    /// <summary>
    /// Button의 하위 버튼 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SplitScreenButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(54292);
        }
    }

    /// <summary>
    /// 없음 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SplitScreenNoneUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// 가로 나누기 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SplitScreenHorizUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// 세로 나누기 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SplitScreenVertUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// 4등분 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class SplitScreenAllUpdater : HclActionUpdater
    {
    }

    /// <summary>
    /// 자동완성 텍스트 표시 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class ShowAutoCompleteUpdater : HclUpdater
    {
    }

    /// <summary>
    /// 창 목록에서 창을 변경은 역할을 한다.
    /// </summary>
    internal class WindowListUpdater : HclUpdater
    {
        /// <summary>
        /// 상태를 변경한다. (abstract)
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            WindowList listWidget = widget as WindowList;
            if (listWidget == null)
                return;

            List<Talretec.Controls.Views.FrameWindow> frames = HclApp.FrameManager.GetSortedFrames();
            Dictionary<string, Talretec.Controls.Views.FrameWindow> containers = new Dictionary<string, Talretec.Controls.Views.FrameWindow>();
            HclFrame hclFrame = null;
            // For each window in sorted order, the frame that owns it is found by a linear scan
            // over all frames.
            foreach (Talretec.Controls.Views.FrameWindow frame in frames)
            {
                for (int i = 0, count = HclApp.Instance.GetFrameCount(); i < count; ++i)
                {
                    hclFrame = HclApp.Instance.GetAt(i);
                    if (hclFrame.FrameWindow.Equals(frame))
                    {
                        string fileName = hclFrame.GetDocumentFullName();
                        // The full path is preferred and the title is used for unsaved documents;
                        // an entry with an empty name is skipped.
                        string containerName = string.IsNullOrEmpty(fileName) ? hclFrame.GetDocumentTitle() : fileName;
                        if (!string.IsNullOrEmpty(containerName))
                            containers.Add(containerName, frame);
                    }
                }
            }
            // The dictionary is handed over in insertion order, which follows GetSortedFrames.
            listWidget.SetWindowList(containers, true);
        }
    }

    /// <summary>
    /// 보기 모드에 따라 상태표시줄에 표시되는 보기 모드 관련 위젯의 상태를 갱신하는 클래스
    /// </summary>
    internal class StatusBarViewModeWidgetUpdater : Updater.StatusBar.StatusBarWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId()
        {
            return HclStatusbarManager.Id.ViewMode;
        }
    }

    /// <summary>
    /// 표준 모드에 따라 상태표시줄에 표시되는 보기 모드 관련 위젯의 상태를 갱신하는 클래스
    /// </summary>
    internal class ViewNormalCellUpdater : StatusBarViewModeWidgetUpdater
    {
    }

    /// <summary>
    /// 페이지 레이아웃 모드에 따라 상태표시줄에 표시되는 보기 모드 관련 위젯의 상태를 갱신하는 클래스
    /// </summary>
    internal class PageLayoutViewUpdater : StatusBarViewModeWidgetUpdater
    {
    }

    /// <summary>
    /// 페이지 나누기 모드에 따라 상태표시줄에 표시되는 보기 모드 관련 위젯의 상태를 갱신하는 클래스
    /// </summary>
    internal class PreviewPageBreakUpdater : StatusBarViewModeWidgetUpdater
    {
    }

    /// <summary>
    /// RowType Button의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class BreakPageButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53650);
        }
    }

    /// <summary>
    /// #는 Updater 클래스의 하위 메뉴항목 중 페이지 나누기 삽입 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class BreakPageUpdater : HclUpdater
    {
    }

    /// <summary>
    /// #는 Updater 클래스의 하위 메뉴항목 중 페이지 나누기 삭제 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class RemoveBreakPageUpdater : HclUpdater
    {
    }

    /// <summary>
    /// #는 Updater 클래스의 하위 메뉴항목 중 모든 페이지 나누기 다시 설정 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class ResetAllBreakPageUpdater : HclUpdater
    {
    }

    /// <summary>
    /// 배경 Dialog 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class BackgroundDlgUpdater : HclUpdater
    {
        /// <summary>
        /// ColorPicker의 상태를 갱신한다.
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclAppModule.HclDocProxy docProxy = null;
            // docProxy is always null at this point, so the current frame's proxy is always used.
            if (docProxy == null)
                docProxy = HclApp.Instance.Current.DocProxy;

            // 배경
            if (docProxy.IsSetSheetPicture())
            {
                (widget as Talretec.Controls.Widgets.Button).Caption = HclApp.StringManager.GetString("IDS_DeleteBackGround");
            }
            else
            {
                (widget as Talretec.Controls.Widgets.Button).Caption = HclApp.StringManager.GetString("IDS_BackGround");
            }
        }
    }

    /// <summary>
    /// 작업 공간 버튼의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class WorkspacesButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.FrameWindow != null)
            {
                // The item is assumed to exist; a failed lookup or a different type makes this
                // throw.
                var wsItem = frame.FrameWindow.WorkspaceManager.Find("IDC_UserCatalog", true) as Talretec.Controls.Views.WorkspaceItem;
                bool visible = frame.DocProxy.CheckDRMEnabled(1);
                wsItem.IsDisabled = !visible;
            }

            if (frame.FrameWindow != null)
            {
                if (HclApp.Framework != null)
                {
                    // In OLE server mode the chatbot workspace is always disabled; the pattern
                    // match skips items of other types.
                    if (HclApp.Framework.IsOleServerMode())
                    {
                        Talretec.Controls.Views.View wsItem = frame.FrameWindow.WorkspaceManager.Find("IDC_ChatBot", true);
                        if (wsItem is Talretec.Controls.Views.WorkspaceItem wsItem1)
                        {
                            wsItem1.IsDisabled = true;
                        }
                    }
                }
            }

            // Called as a side effect of every enablement query, so the layout refreshes whenever
            // this button is polled.
            frame.UpdateLayout(512);

            // The button is always enabled once a frame exists.
            return true;
        }
    }

    /// <summary>
    /// 작업 공간 표시 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class ShowWorkspacesUpdater : HclCheckableUpdater
    {
    }


    /// <summary>
    /// 보기 모드에 따라 상태표시줄에 표시되는 보기 모드 관련 위젯의 상태를 갱신하는 클래스
    /// </summary>
    internal class StatusBarZoomWidgetUpdater : Updater.StatusBar.StatusBarWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId()
        {
            return HclStatusbarManager.Id.ZoomSlider;
        }
    }

    /// <summary>
    /// 확대 상태를 갱신하는 클래스
    /// </summary>
    internal class ZoomIncUpdater : StatusBarZoomWidgetUpdater
    {
    }

    /// <summary>
    /// 축소 상태를 갱신하는 클래스
    /// </summary>
    internal class ZoomDecUpdater : StatusBarZoomWidgetUpdater
    {
    }

    /// <summary>
    /// RowType Button의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class PageDirectionButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53290);
        }
    }

    /// <summary>
    /// 여백 목록에서 설정한 여백을 갱신하는 역할을 한다.
    /// </summary>
    internal class PageMarginListUpdater : HclUpdater
    {
        /// <summary>
        /// 상태를 변경한다. (Override)
        /// </summary>
        /// <param name="widget">변경할 위젯</param>
        /// <param name="flag">플래그(예약)</param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (widget == null || (!(widget is Talretec.Controls.Widgets.List)))
                return;

            var list = widget as Talretec.Controls.Widgets.List;

            // 내용삭제
            list.Clear();

            // 이미지 DataSource
            var dataSource = HclApp.Instance.FrameEngine.DataSourceManager.GetAt("IDD_PageMarin");
            // With no images the list stays empty and no selection is set.
            if (dataSource == null || dataSource.Count == 0)
                return;

            // Big, Medium, Small, None
            for (int i = 0; i < 4; ++i)
            {
                var desc = uiHelper.GetPageMarginDesc(i);
                if (!string.IsNullOrEmpty(desc))
                {
                    list.Add(new Data(desc, dataSource.GetAt(i).Image));
                }
            }

            // 현재 설정된 margin
            int pageMarginIndex = uiHelper.GetCurrentPageMarginIndex();

            // 사용자 설정
            if (pageMarginIndex == -1)
            {
                var desc = uiHelper.GetPageMarginDesc(pageMarginIndex);
                list.Add(new Data(desc, dataSource.GetAt(0).Image));

                list.SelectedIndex = 4;
            }
            else
            {
                // If a preset was skipped the index is moved down by one, for example stored index
                // 3 with three entries selects 2.
                pageMarginIndex = (list.Count >= 4) ? pageMarginIndex : pageMarginIndex - 1;
                list.SelectedIndex = pageMarginIndex;
            }
        }
    }

    /// <summary>
    /// RowType Button의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal class PaperSizeButtonUpdater : HclUpdater
    {
        /// <summary>
        /// 활성화 상태를 반환한다.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53291);
        }
    }
}
