/*
 * Builds and handles the list of open windows in the viewer's window-list dialog. The current
 * frame is listed first and selected; the other frames follow from the highest manager index down.
 * Each frame adds its documents as rows through AddTab. OnOK takes the chosen row's text, removes
 * the child-row marker, and searches all frames for a matching document. It then activates that
 * frame and, for normal frames, selects the matching tab.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Hwp
{
    /// <summary>
    /// 창 목록
    /// </summary>
    public class WindowListDlg : CommonWindowListDlg
    {
        #region Constructors
        public WindowListDlg(Engine engine) : base(engine, "common_windowlist_dlg.xml")
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// A fresh list is built on every call. When the current frame is an OLE in-place server,
        /// every row is disabled, so no other window can be picked.
        /// </summary>
        protected override Talretec.Controls.Widgets.WindowList GetWindowList()
        {
            WindowList windowList = WindowList.Create(this.Engine);
            windowList.Clear();

            AddTab(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current, windowList, true);

            // The loop runs from the last index to 0 and skips the current frame, which is already
            // listed.
            int cnt = HwpBaseFrameManager<HwpViewerFrame>.Instance.Count;
            HwpFrame frame = null;
            for (int i = cnt - 1; i >= 0; i--)
            {
                frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                if (frame != null && frame != HwpBaseFrameManager<HwpViewerFrame>.Instance.Current)
                {
                    AddTab(frame, windowList);
                }
            }

            if (HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer)
            {
                foreach (WindowListItem item in windowList.Children)
                {
                    item.IsEnabled = false;
                }
            }

            return windowList;
        }

        /// <summary>
        /// A compare-mode frame adds its comparison title with an empty path, then one row per
        /// document in DocManager with that document's path as the caption. Otherwise the selected
        /// tab's row comes first, followed by every other tab in tab order.
        /// </summary>
        public void AddTab(HwpFrame frame, WindowList windowList, Boolean isSelected = false)
        {
            string path = string.Empty;
            string caption = string.Empty;

            if (frame.IsDiffFrameMode())
            {
                caption = frame.GetCompOrgTitle();
                windowList.SetWindowList(path, caption, isSelected, false, true);
                for (int i = 0; i < frame.DocManager.Count; ++i)
                {
                    windowList.SetWindowList(path, frame.DocManager.GetAt(i).GetPathName(), false, true, true);
                }
            }
            else
            {
                HwpDocumentTabItem item = frame.LayoutManager.DocTab.GetAt(frame.LayoutManager.DocTab.SelectedIndex) as HwpDocumentTabItem;
                path = item.AppDocProxy.GetPathName();
                caption = item.Caption;

                windowList.SetWindowList(path, caption, isSelected, false, false);

                if (false == frame.IsDiffFrameMode())
                {
                    int docCount = frame.LayoutManager.DocTab.TabCount;
                    for (int i = 0; i < docCount; ++i)
                    {
                        if (i != frame.LayoutManager.DocTab.SelectedIndex)
                        {
                            item = frame.LayoutManager.DocTab.GetAt(i) as HwpDocumentTabItem;
                            windowList.SetWindowList(item.AppDocProxy.GetPathName(), item.Caption, false, true, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Auto-activation is turned off before base.OnOK closes the dialog. Only a selected index
        /// below the row count is acted on.
        /// </summary>
        protected override void OnOK()
        {
            HwpApp.FrameManager.IsEnabledAutoActivate = false;
            base.OnOK();
            if (this.list.SelectedIndex < this.windowList.Children.Count)
            {
                WindowListItem windowItem = this.windowList.Children[this.list.SelectedIndex];
                // The row's Id is preferred and its Caption is used when the Id is empty.
                string caption = string.IsNullOrEmpty(windowItem.Id) ? windowItem.Caption : windowItem.Id;
                // The first "  ┗" marker found is removed, so a row text of "  ┗name" becomes
                // "name" before matching.
                int nIndex = caption.IndexOf("  ┗");
                if (-1 < nIndex) caption = caption.Remove(nIndex, "  ┗".Length);
                string filePath = caption;

                HwpFrame findFrame = null;
                for (int i = 0; i < HwpBaseFrameManager<HwpViewerFrame>.Instance.Count; i++)
                {
                    findFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                    //파일 비교 모드일 때
                    if (findFrame.IsDiffFrameMode() == true)
                    {
                        // A compare-mode frame matches on its active document title or on either
                        // compared file name. It is only activated, and the search stops.
                        if (findFrame.GetActiveDocument().GetTitle() == filePath
                        || findFrame.GetCompSrcFileName() == filePath
                        || findFrame.GetCompTgtFileName() == filePath)
                        {
                            findFrame.FrameWindow.ActivateFrame();
                            break;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < findFrame.LayoutManager.DocCount; j++)
                        {
                            // A normal frame matches on a tab's path name or caption. The frame is
                            // activated only if inactive, and the tab is selected only if it is
                            // not already selected.
                            if (findFrame.LayoutManager.DocTab.GetTabPathName(j) == filePath
                             || findFrame.LayoutManager.DocTab.GetAt(j).Caption == filePath)
                            {
                                HwpFrame activeFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
                                if (!activeFrame.FrameWindow.IsActive)
                                    activeFrame.FrameWindow.ActivateFrame();

                                if (activeFrame.LayoutManager.DocTab.SelectedIndex != j)
                                {
                                    activeFrame.LayoutManager.DocTab.SelectedIndex = j;
                                }

                                // Invoking an empty action at ContextIdle blocks until the
                                // dispatcher has processed queued work of higher priority, so the
                                // activation and tab switch have been handled before the method
                                // returns.
                                Application.Current.Dispatcher.Invoke(() => { }, DispatcherPriority.ContextIdle, null);
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
