/*
 * Rebuilds the window-list menu on each update: the list is cleared, the current frame is added as
 * the selected entry, the other frames follow from the highest index down, and every item is
 * disabled when the frame is an OLE in-place server. AddTab adds one frame's entries, whose shape
 * depends on whether the frame compares versions, compares files, or shows ordinary document tabs.
 */
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    // 창 메뉴
    class WindowListUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            WindowList docs = widget as WindowList;
            if (docs == null)
                return;
            docs.Clear();

            // 현재 문서 추가
            AddTab(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current, docs, true);

            int nFrames = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;
            HwpFrame frame = null;
            // Example: with frames 0, 1 and 2 and frame 1 current, the list reads 1, 2, 0.
            for (int i = nFrames - 1; i >= 0; i--)
            {
                frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                if (frame != null && frame != HwpBaseFrameManager<HwpViewerFrame>.Instance.Current)
                    AddTab(frame, docs);
            }

            if (HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer)
            {
                foreach (WindowListItem wgt in docs.Children)
                {
                    wgt.IsEnabled = false;
                }
            }
        }

        public void AddTab(HwpFrame frame, WindowList windowList, bool isSelected = false)
        {
            string PathName = string.Empty;
            string Caption = string.Empty;

            // In both compare modes PathName stays empty, and only the caption entry carries
            // isSelected.
            if (frame.IsDiffVerMode())
            {
                Caption = frame.GetCompOrgTitle();  // 창 한글이름
                windowList.SetWindowList(PathName, Caption, isSelected, false, true);

                // Each document from the frame's document manager follows the caption, listed by
                // its path name.
                for (int i = 0; i < frame.DocManager.Count; i++)
                {
                    HwpAppModule.HwpAppDocProxy doc = frame.DocManager.GetAt(i);
                    windowList.SetWindowList(PathName, doc.GetPathName(), false, true, true);
                }
            }
            else if (frame.IsDiffFileMode())
            {
                Caption = frame.GetCompOrgTitle();  // 창 한글이름
                windowList.SetWindowList(PathName, Caption, isSelected, false, true);

                windowList.SetWindowList(PathName, frame.GetCompOrgTitle(), false, true, true);    // 원본 문서 하나로 표현
                windowList.SetWindowList(PathName, frame.GetCompSrcFileName(), false, true, true);
                windowList.SetWindowList(PathName, frame.GetCompTgtFileName(), false, true, true);
            }
            else
            {
                // The tab selected in the strip comes first, whatever its position.
                HwpDocumentTabItem item = frame.LayoutManager.DocTab.GetAt(frame.LayoutManager.DocTab.SelectedIndex) as HwpDocumentTabItem;
                PathName = item.AppDocProxy.GetPathName();
                Caption = item.Caption;
                windowList.SetWindowList(PathName, Caption, isSelected, false, true);

                if (!frame.IsDiffFrameMode())
                {
                    // Other tabs are listed only outside diff-frame mode, in index order skipping
                    // the selected one; for example three tabs with tab 1 selected give 1, 0, 2.
                    for (int i = 0, nCount = frame.LayoutManager.DocTab.TabCount; i < nCount; ++i)
                    {
                        if (i == frame.LayoutManager.DocTab.SelectedIndex)
                            continue;
                        item = frame.LayoutManager.DocTab.GetAt(i) as HwpDocumentTabItem;
                        windowList.SetWindowList(item.AppDocProxy.GetPathName(), item.Caption, false, true, true);
                    }
                }
            }
        }
    }
}
