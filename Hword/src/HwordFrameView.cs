/*
 * Hosts the document tabs of one Hword frame as a WPF DocumentTab control, routes its four shared
 * scroll bars to the split views of a tab, and serves as the site through which the frame view
 * proxy reads and writes scroll state. Each HwordDocumentTabItem keeps a dictionary of
 * HwordAppView objects keyed by ViewPos that mirrors the base view slots, and it creates or
 * disposes views as the split state changes. Active-view changes flow both ways: the tab item's
 * ActiveView setter pushes to this control, whose setter notifies the frame proxy and writes back
 * through SetActiveView without re-entering the tab's setter. Assigning DocProxy adds a new tab
 * and then closes the old one. CloseDocument handles the save prompt, OLE shutdown, merging,
 * scroll reset and file release before it removes a tab.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using HwordAppModule;
using Hword.Util;
using System.Windows.Interop;
using Talretec.Controls.Native;

namespace Hword
{
    /// <summary>
    /// 화면 보여주는 부분 Frame view implementation class for showing frame view
    /// </summary>
    public class HwordFrameView : DocumentTab, IHwordFrameViewSiteProxy
    {
        private HwordFrame currentFrame = null;
        /// <summary>
        /// Last ScrollInfo stored by SetScrollInfo for the vertical axis. There is one slot per
        /// axis, shared by every view, so whichever view reported last is what GetScrollInfo hands
        /// back.
        /// </summary>
        private ScrollInfo curVertScrollInfo = null;
        private ScrollInfo curHorzScrollInfo = null;
        /// <summary>
        /// Created in the constructor with this control registered as its site, and disposed and
        /// cleared in Dispose.
        /// </summary>
        private HwordFrameViewProxy frameViewProxy;
        private HwordAppView activeView = null;
        /// <summary>
        /// Guards Dispose so that a second call returns at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// 현재 프레임
        /// </summary>
        public HwordFrame Frame
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }

        public HwordAppView ActiveView
        {
            get
            {
                // Lazy fallback: when no view has been assigned yet but the first tab has views,
                // the LeftBottom view is taken. That is the slot a new tab item always fills in
                // its constructor.
                if (activeView == null && ActiveTabItem != null && ActiveTabItem.Views.Count != 0)
                    activeView = ActiveTabItem.Views[DocumentTabItem.ViewPos.LeftBottom];

                return activeView;
            }
            set
            {
                // The change flag is computed before the field is overwritten, because the full
                // invalidate at the end must run only for a real switch, not when the same view is
                // assigned again.
                bool isActiveViewChanged = false;
                if (activeView != value)
                {
                    isActiveViewChanged = true;
                }

                activeView = value;
                if (value == null)
                {
                    // The frame proxy is told about every assignment, including null, so the
                    // native side never keeps a view that has been removed.
                    Frame.FrameProxy.SetActiveView(null);
                }
                else
                {
                    Frame.FrameProxy.SetActiveView(value.GetViewProxy());
                }

                // The view proxy's own window handle gets this message on every non-null
                // assignment, whether the view changed or not.
                if (value != null)
                    NativeMethods.SendMessage(activeView.GetViewProxy().GetWindowHandle(), 0x0402, IntPtr.Zero, IntPtr.Zero);

                // SetActiveView only writes the tab's field. Using it here instead of the tab's
                // ActiveView property avoids a loop, because that property's setter assigns this
                // property again.
                if (ActiveTabItem != null)
                    ActiveTabItem.SetActiveView(value);

                if (isActiveViewChanged == true)
                {
                    Frame.Update((int)HwordDefine.HwordCoreDef.Event.EVENT_INVALIDATE_ALL);
                }
            }
        }
        public HwordAppModule.HwordDocProxy DocProxy
        {
            get
            {
                if (ActiveTabItem != null)
                {
                    return ActiveTabItem.DocProxy;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // The previous tab is remembered so it can be closed once the new one is in place.
                // With no tabs, nothing is closed.
                HwordDocumentTabItem oldTabItem = null;
                if (TabCount != 0)
                {
                    oldTabItem = ActiveTabItem;
                }

                HwordDocumentTabItem tabItem = new HwordDocumentTabItem(Engine, Frame, value);
                // After Add, the old tab sits at index 0 and the new one at index 1. Selecting
                // TabCount - 1 shows the new tab while the old one still exists.
                this.Add(tabItem);
                if (oldTabItem != null)
                {
                    this.SelectedIndex = TabCount - 1;
                }
                // The tab strip, the top and bottom document menu and page scrolling are all
                // switched off each time a document is assigned.
                this.EnableTabArea = false;
                this.EnableTopBottomDocMenu = false;
                this.EnablePageScroll = false;

                bool fServerMode = Frame.IsOleServerMode();
                if (oldTabItem != null)
                {
                    // Closing the old tab, with oleServerCall set to true, shifts the new tab down
                    // to index 0, which is what ActiveTabItem reads from then on. CloseDocument
                    // also sets IsEnabled to false, which the last line of this setter turns back
                    // on.
                    CloseDocument(true, oldTabItem);
                }
                // Frame state is saved and then reloaded straight away, once the new tab is the
                // only one.
                Frame.SaveState();
                Frame.LoadState();
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Horizontal split view의 위쪽 View 높이 비율 값을 반환.
        /// </summary>
        /// <returns></returns>
        public double GetRowSplitValue()
        {
            // Falls back to 0 when there is no tab, the same value the caller sees for an unsplit
            // view.
            if (ActiveTabItem != null)
            {
                return ActiveTabItem.GetRowSplitValue();
            }
            return 0;
        }

        /// <summary>
        /// viewPos에 위치한 view를 반환합니다.
        /// </summary>
        /// <param name="viewPos">View 위치 값</param>
        /// <returns></returns>
        public HwordAppView GetView(DocumentTabItem.ViewPos viewPos)
        {
            // Returns null when there is no tab, or when the tab has no view at viewPos.
            if (ActiveTabItem != null)
            {
                return ActiveTabItem.GetView(viewPos);
            }
            return null;
        }

        /// <summary>
        /// Reads the first tab directly, so at least one tab must exist; there is no null check.
        /// </summary>
        public bool IsColumnSplitted
        {
            get
            {
                return ActiveTabItem.IsColumnSplitted;
            }
        }

        public bool IsRowSplitted
        {
            get
            {
                return ActiveTabItem.IsRowSplitted;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="frame"></param>
        public HwordFrameView(
            Talretec.Controls.Engine       engine, 
            HwordFrame      frame)
            : base(engine)
        {
            // Frame must be set before the handlers are attached, because every handler below
            // dereferences it.
            Frame = frame;
            this.Adding += new System.Windows.RoutedEventHandler(OnAdding);
            this.SelectionChanged += new EventHandler<TabSelectionChangedEventArgs>(OnSelectionChanged);

            VertScrollbar1MouseLeftButtonDown += OnScrollVScrollLButtonDown;
            VertScrollbar2MouseLeftButtonDown += OnScrollVScrollLButtonDown;
            HorzScrollbar1NextButtonDown += OnScrollHScrollLButtonDown;
            HorzScrollbar2NextButtonDown += OnScrollHScrollLButtonDown;

            VertScrollbar1Scrolling += OnVertScrollbar1Scrolling;
            VertScrollbar2Scrolling += OnVertScrollbar2Scrolling;
            HorzScrollbar1Scrolling += OnHorzScrollbar1Scrolling;
            HorzScrollbar2Scrolling += OnHorzScrollbar2Scrolling;

            // The proxy gets this control as its site, so native callbacks for scroll info, ruler
            // and split queries come back into the IHwordFrameViewSiteProxy members below.
            frameViewProxy = new HwordFrameViewProxy();
            frameViewProxy.SetFrameViewSiteProxy(this);


            // Both axes start with a non-null ScrollInfo holding a fixed page size, so
            // GetScrollInfo has something to copy before the first SetScrollInfo call.
            // CloseDocument restores the same page size.
            curVertScrollInfo = new ScrollInfo();
            curVertScrollInfo.nPage = 30000;
            curHorzScrollInfo = new ScrollInfo();
            curHorzScrollInfo.nPage = 30000;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Tabs are disposed first, while Frame is still set, because a tab's Dispose reads
                // Frame.FrameProxy and counts the frames on its document.
                for (int i = 0; i < TabCount; i++)
                {
                    ((HwordDocumentTabItem)GetAt(i)).Dispose();
                }
                // Removing with a freshly built delegate works because C# delegates compare equal
                // when they have the same target and method.
                this.Adding -= new System.Windows.RoutedEventHandler(OnAdding);
                this.SelectionChanged -= new EventHandler<TabSelectionChangedEventArgs>(OnSelectionChanged);

                VertScrollbar1MouseLeftButtonDown -= OnScrollVScrollLButtonDown;
                VertScrollbar2MouseLeftButtonDown -= OnScrollVScrollLButtonDown;
                HorzScrollbar1NextButtonDown -= OnScrollHScrollLButtonDown;
                HorzScrollbar2NextButtonDown -= OnScrollHScrollLButtonDown;

                VertScrollbar1Scrolling -= OnVertScrollbar1Scrolling;
                VertScrollbar2Scrolling -= OnVertScrollbar2Scrolling;
                HorzScrollbar1Scrolling -= OnHorzScrollbar1Scrolling;
                HorzScrollbar2Scrolling -= OnHorzScrollbar2Scrolling;

                this.Frame = null;
                this.frameViewProxy.Dispose();
                this.frameViewProxy = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        public HwordFrameViewProxy GetFrameViewProxy()
        {
            return frameViewProxy;
        }

        private void OnSelectionChanged(object sender, TabSelectionChangedEventArgs e)
        {
            // The cast uses as and is then dereferenced, so any selected item that is not an
            // HwordDocumentTabItem would throw here.
            if (e.SelectedTabItem != null)
            {
                HwordDocumentTabItem tab = e.SelectedTabItem as HwordDocumentTabItem;
                // Going through the ActiveView setter notifies the frame proxy and invalidates the
                // frame when the view differs, before the caption is updated for the selected
                // document.
                this.ActiveView = tab.ActiveView;
                Frame.SetCaptionTitle(tab.DocProxy);
            }
        }

        private void OnAdding(object sender, RoutedEventArgs e)
        {
            // The tab control's add request opens a new document through the frame. The new tab
            // itself arrives later through the DocProxy setter.
            Frame.OpenNewDocument(false);
        }

        /// <summary>
        /// Pressing the arrow buttons of either bar shows the page tooltip without scrolling
        /// anything in this handler.
        /// </summary>
        private void OnScrollHScrollLButtonDown(object sender, EventArgs e)
        {
            ShowScrollPageNumToolTip();
        }
        private void OnScrollVScrollLButtonDown(object sender, MouseButtonEventArgs e)
        {
            ShowScrollPageNumToolTip();
        }

        private void OnVertScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            // The WPF ScrollEventType is turned into the engine's command code, and the new value
            // is truncated to an int thumb position.
            int nCommand = HwordScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int thumbPos = (int)e.NewValue;
            // This bar serves the top row. It goes to RightTop only when columns are split and
            // RightTop is the frame's active view; otherwise it goes to LeftTop.
            if (ActiveTabItem.IsColumnSplitted == true && ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightTop) == Frame.ActiveView)
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightTop).OnScroll(HwordAppConstants.SI_VERTICAL, nCommand, thumbPos);
            }
            else
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.LeftTop).OnScroll(HwordAppConstants.SI_VERTICAL, nCommand, thumbPos);
            }
            ShowScrollPageNumToolTip();
            // Marking the event handled stops it from going further, since the view has already
            // scrolled itself.
            e.Handled = true;
        }

        private void OnVertScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            int nCommand = HwordScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int thumbPos = (int)e.NewValue;
            // This bar serves the bottom row: RightBottom when columns are split and RightBottom
            // is active, otherwise LeftBottom, which every tab has.
            if (ActiveTabItem.IsColumnSplitted == true && ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightBottom) == Frame.ActiveView)
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightBottom).OnScroll(HwordAppConstants.SI_VERTICAL, nCommand, thumbPos);
            }
            else
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.LeftBottom).OnScroll(HwordAppConstants.SI_VERTICAL, nCommand, thumbPos);
            }
            ShowScrollPageNumToolTip();
            e.Handled = true;
        }

        private void OnHorzScrollbar1Scrolling(object sender, ScrollEventArgs e)
        {
            int nCommand = HwordScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int thumbPos = (int)e.NewValue;
            // This bar serves the left column: LeftTop when rows are split and LeftTop is active,
            // otherwise LeftBottom.
            if (ActiveTabItem.IsRowSplitted == true && ActiveTabItem.GetView(DocumentTabItem.ViewPos.LeftTop) == Frame.ActiveView)
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.LeftTop).OnScroll(HwordAppConstants.SI_HORIZONTAL, nCommand, thumbPos);
            }
            else
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.LeftBottom).OnScroll(HwordAppConstants.SI_HORIZONTAL, nCommand, thumbPos);
            }
            ShowScrollPageNumToolTip();
            e.Handled = true;
        }

        private void OnHorzScrollbar2Scrolling(object sender, ScrollEventArgs e)
        {
            int nCommand = HwordScrollUtil.ConvertScrollCommandType(e.ScrollEventType);
            int thumbPos = (int)e.NewValue;
            // This bar serves the right column: RightTop when rows are split and RightTop is
            // active, otherwise RightBottom.
            if (ActiveTabItem.IsRowSplitted == true && ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightTop) == Frame.ActiveView)
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightTop).OnScroll(HwordAppConstants.SI_HORIZONTAL, nCommand, thumbPos);
            }
            else
            {
                ActiveTabItem.GetView(DocumentTabItem.ViewPos.RightBottom).OnScroll(HwordAppConstants.SI_HORIZONTAL, nCommand, thumbPos);
            }
            ShowScrollPageNumToolTip();
            e.Handled = true;
        }

        private void ShowScrollPageNumToolTip()
        {
            // The marker's page index starts at zero, so it is shifted to start at one. For
            // example, index 0 produces "1" followed by the localized page label.
            int pageNum = Frame.Marker.GetCurrentPage() + 1;

            string strMessage = string.Format("{0} {1}", pageNum,
                HwordApp.StringManager.GetString("IDS_SBPanePageInfo", false));
            SetScrollBarToolTip(strMessage);
        }

        /// <summary>
        /// Return for TabMenuControl on document
        /// </summary>
        private HwordDocumentTabItem ActiveTabItem
        {
            // Always returns the tab at index 0, whatever SelectedIndex says, or null when there
            // are no tabs. Every member in this file that says "active tab" means this first tab.
            get
            {
                if (TabCount == 0)
                {
                    return null;
                }

                return (HwordDocumentTabItem)this.GetAt(0);
            }
        }

        /// <summary>
        /// Dereferences the first tab without a check, so a tab must exist.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            ActiveTabItem.EnableNativeViews(enable);
        }

        #region IHwordFrameViewProxy 멤버

        public void SetScrollInfo(HwordAppView frameView, int bar, ScrollInfo scInfo)
        {
            // The target bar depends on which split position frameView holds; see GetScrollBar.
            System.Windows.Controls.Primitives.ScrollBar scrollBar = GetScrollBar(frameView, bar);

            scrollBar.Minimum = scInfo.nMin;
            // ScrollInfo follows the Win32 convention, where nMax is the end of the content. A WPF
            // ScrollBar's Maximum is the largest thumb value, so the page is subtracted. For
            // example, nMin 0, nMax 1000 and nPage 200 give a range of 0 to 800 with a viewport of
            // 200.
            scrollBar.Maximum = scInfo.nMax - scInfo.nPage;
            scrollBar.ViewportSize = scInfo.nPage;
            scrollBar.Value = scInfo.nPos;

            // The object is stored by reference as the axis's last state, overwriting whatever
            // another view reported on the same axis.
            if (bar == HwordAppConstants.SI_VERTICAL)
                curVertScrollInfo = scInfo;
            else
                curHorzScrollInfo = scInfo;
           
            return;
        }

        /// <summary>
        /// Copies fields into the caller's object instead of returning one, so the caller's
        /// reference keeps its identity.
        /// </summary>
        public void GetScrollInfo(int bar, ScrollInfo scInfo)
        {
            // Only the vertical slot is checked. If it is null, scInfo is left untouched.
            if (curVertScrollInfo == null)
                return;

            ScrollInfo lastScInfo;
            if (bar == HwordAppConstants.SI_VERTICAL)
                lastScInfo = curVertScrollInfo;
            else
                lastScInfo = curHorzScrollInfo;

            scInfo.nMin = lastScInfo.nMin;
            scInfo.nMax = lastScInfo.nMax;
            scInfo.nPage = lastScInfo.nPage;
            scInfo.nPos = lastScInfo.nPos;
        }

        private System.Windows.Controls.Primitives.ScrollBar GetScrollBar(HwordAppView frameView, int bar)
        {
            ScrollBar scrollBar = null;

            if (bar == HwordAppConstants.SI_VERTICAL)
            {
                // Vertical: views in the bottom row use vertical bar index 1, and every other
                // view, including one not found in the tab, uses index 0.
                if (ActiveTabItem.IsLeftBottom(frameView) || ActiveTabItem.IsRightBottom(frameView))
                    scrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_1);
                else
                    scrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_0);
            }
            else
            {
                // Horizontal: views in the left column use horizontal bar index 0, and every other
                // view uses index 1.
                if (ActiveTabItem.IsLeftBottom(frameView) || ActiveTabItem.IsLeftTop(frameView))
                    scrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_0);
                else
                    scrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_1);
            }

            return scrollBar;
        }

        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
                return;
        }

        public bool IsScrollVisible(int bar)
        {
            // Only the first bar of each axis is checked. Any bar value other than the two axis
            // constants returns false.
            if (bar == HwordAppConstants.SI_HORIZONTAL)
                return (GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_0).Visibility == System.Windows.Visibility.Visible);
            else if (bar == HwordAppConstants.SI_VERTICAL)
                return (GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_0).Visibility == System.Windows.Visibility.Visible);
            return false;
        }

        public void SetVisibleScroll(int bar, bool visible)
        {
            ScrollBar scrollBar = null;
            if (bar == HwordAppConstants.SI_HORIZONTAL)
            {
                scrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_0);
                if (scrollBar != null)
                {
                    // Collapsed, not Hidden, so a hidden bar gives up its layout space in WPF.
                    // Both bars of the axis are always changed together.
                    scrollBar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                }
                scrollBar = GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_1);
                if (scrollBar != null)
                {
                    scrollBar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                }
            }
            else if (bar == HwordAppConstants.SI_VERTICAL)
            {
                scrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_0);
                if (scrollBar != null)
                {
                    scrollBar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                }
                scrollBar = GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_1);
                if (scrollBar != null)
                {
                    scrollBar.Visibility = (visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                }
            }
        }

        public bool IsRulerVisible(int rulerStyle)
        {
            // Reads the active view of the first tab only, while SetVisibleRuler applies to every
            // tab.
            return ActiveTabItem.IsRulerVisible(rulerStyle);
        }

        public void SetVisibleRuler(int rulerStyle, bool visible)
        {
            // Every tab is updated, so a ruler setting also holds for tabs that are not shown.
            for (int i = 0; i < TabCount; i++)
            {
                HwordDocumentTabItem tabitem = (HwordDocumentTabItem)GetAt(i);
                tabitem.SetVisibleRuler(rulerStyle, visible);
            }
        }

        public bool CloseDocument(bool oleServerCall = false, HwordDocumentTabItem tabItem = null)
        {
            bool checkDocumentStatus = true;
            // In OLE server mode the modified-document check and save prompt are skipped entirely.
            if (Frame.IsOleServerMode())
                checkDocumentStatus = false;

            // With no tab given, the first tab is closed. If there is no tab at all, false is
            // returned and nothing changes.
            if (tabItem == null)
            {
                tabItem = ActiveTabItem;
            }

            if (tabItem == null)
            {
                return false;
            }

            // Path, title and type are read before the tab is disposed, because the file is
            // released at the very end using filePath.
            HwordDocProxy docProxy = tabItem.DocProxy;
            System.String filePath = docProxy.GetFilePath();
            System.String title = docProxy.GetTitle();
            uint docType = docProxy.GetDocumentType();

            System.String showFileName = "";
            System.String message = "";
            // The prompt and OLE shutdown run only when this frame is the sole viewer frame on the
            // document. With more frames, the document stays open elsewhere and the tab just goes.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(docProxy) == 1)
            {
                if (checkDocumentStatus && docProxy.GetDocStatus() != 0)
                {
                    // A saved non-HWP, non-HTML, non-text file, or any PDF, gets the NOJS message
                    // and a name with an extension. A PDF always gets ".pdf"; other types get the
                    // path's extension, so title "report" with a path ending in ".docx" shows
                    // "report.docx". Every other case uses the bare title.
                    if ((!System.String.IsNullOrEmpty(filePath) && docType != HwordAppConstants.DOCUMENT_TYPE_HWP &&
                        docType != HwordAppConstants.DOCUMENT_TYPE_HTML &&
                        docType != HwordAppConstants.DOCUMENT_TYPE_TEXT) || docType == HwordAppConstants.DOCUMENT_TYPE_PDF)
                    {
                        if (docType == HwordAppConstants.DOCUMENT_TYPE_PDF)
                        {
                            showFileName = title + ".pdf";
                        }
                        else
                        {
                            showFileName = title + System.IO.Path.GetExtension(filePath);
                        }
                        message = HwordApp.StringManager.GetFormatString("IDS_ASK_TO_SAVE_NOJS");
                    }
                    else
                    {
                        showFileName = title;
                        message = HwordApp.StringManager.GetFormatString("IDS_ASK_TO_SAVE");
                    }

                    message = System.String.Format(message, showFileName);

                    // The frame's window handle owns the dialog. A result of 2 aborts the close
                    // and returns false. Every other result goes on to OLE shutdown, and only 6
                    // also saves.
                    int ret = HwordApp.Framework.WarningMessage(message, "", 3, Frame.GetWindowHandle());
                    if (ret != 2) // not cancel
                    {
                        if (Frame.Marker != null)
                        {
                            // When the frame is an OLE server and the close was not started by the
                            // server, server mode itself is ended. Otherwise only the active OLE
                            // object and in-place mode are closed.
                            if (oleServerCall == false && Frame.IsOleServerMode())
                            {
                                Frame.FrameProxy.EndOleServerMode();
                            }
                            else
                            {
                                Frame.FrameProxy.CloseActiveOleObject();
                                Frame.FrameProxy.EndOleInplaceMode();
                            }
                        }

                        // yes
                        if (ret == 6)
                        {
                            // If the Save action fails, the tab is kept open and false is
                            // returned, after the OLE shutdown above has already run.
                            if (HwordApp.ActorManager.Run("Save", null) == false)
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // With no prompt needed, the same OLE shutdown as the confirmed path runs,
                    // without saving.
                    if (Frame.Marker != null)
                    {
                        if (oleServerCall == false && Frame.IsOleServerMode())
                        {
                            Frame.FrameProxy.EndOleServerMode();
                        }
                        else
                        {
                            Frame.FrameProxy.CloseActiveOleObject();
                            Frame.FrameProxy.EndOleInplaceMode();
                        }
                    }
                }
            }

            // 스마트 태그가 열려있는 경우
            if (HwordSmartTagManager.Inst != null)
            {
                HwordSmartTagManager.Inst.CloseSmartTag(Frame.GetWindowHandle(), false);
            }

            // Splits are merged before removal, so the extra views are disposed through the tab's
            // split handler while the tab still exists.
            MergeColumn();
            MergeRow();

            // 스크롤바 초기화
            ScrollBar[] scrollBars = new ScrollBar[4];
            scrollBars[0] = base.GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_0);
            scrollBars[1] = base.GetHorizScrollBar((int)DocumentTab.HorzScrollIndex.HorzScrollIndex_1);
            scrollBars[2] = base.GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_0);
            scrollBars[3] = base.GetVertScrollBar((int)DocumentTab.VertScrollIndex.VertScrollIndex_1);

            // Only visible bars are zeroed. Hidden ones keep their old range until SetScrollInfo
            // next writes them.
            foreach (ScrollBar scrollBar in scrollBars)
            {
                if (scrollBar != null && scrollBar.IsVisible == true)
                {
                    scrollBar.Minimum = 0;
                    scrollBar.Maximum = 0;
                    scrollBar.ViewportSize = 0;
                    scrollBar.Value = 0;
                }
            }

            // The clipboard is flushed against the active view's marker before the tab is removed,
            // because ActiveView is reassigned below.
            HwordApp.Instance.EngineProxy.FlushClipboard(ActiveView.GetMarkerProxy());

            //탭 아이템을 제거
            base.Remove(tabItem);
            tabItem.Dispose();
            tabItem = null;

            // Going through the ActiveView setter sends the frame proxy the surviving view, or
            // null, and invalidates when the view changes. The caption follows.
            if (ActiveTabItem != null)
            {
                ActiveView = this.ActiveTabItem.ActiveView;
                Frame.SetCaptionTitle(ActiveTabItem.DocProxy);
            }
            else
            {
                ActiveView = null;
                Frame.SetCaptionTitle(null);
            }

            // The control is disabled even when a tab remains. The DocProxy setter enables it
            // again after its own close.
            IsEnabled = false;
            if (Frame.FrameWindow != null)
            {
                Frame.FrameWindow.Focus();
            }

            // The page size goes back to the constructor value so that later GetScrollInfo calls
            // do not report the closed document's page.
            curVertScrollInfo.nPage = 30000;
            curHorzScrollInfo.nPage = 30000;

            // Unsaved documents have no path, so there is nothing to unlock or close in the
            // virtual file system.
            if (!String.IsNullOrEmpty(filePath))
            {
                NetfficeUtil.FileUnlock(HwordApp.ControlEngine, filePath);
                HwordApp.ControlEngine.VfsManager.CloseFile(filePath);
            }

            return true;
        }

        public string GetTabPathName(int index)
        {
            // Returns an empty string when the item at index is not a document tab item.
            // Out-of-range behaviour is left to GetAt.
            HwordDocumentTabItem item = this.GetAt(index) as HwordDocumentTabItem;
            if (item == null)
                return String.Empty;

            return item.DocProxy.GetFilePath();
        }

        public int GetViewCount()
        {
            // The product counts the grid cells: both splits give 2 × 2 = 4, only a row split
            // gives 1 × 2 = 2, and no split gives 1.
            return (IsColumnSplitted ? 2 : 1) * (IsRowSplitted ? 2 : 1);
        }

        /// <summary>
        /// 수평분할하며 생성된 AppView Proxy를 반환합니다. 수평분할이 되지 않은 상태라면 NULL값을 반환합니다.
        /// </summary>
        /// <param name="height">분할 위치</param>
        /// <returns>생성된 ViewProxy</returns>
        public HwordViewProxy SplitHorizon(int height)
        {
            // Already split rows return null and leave the layout as it is.
            if (IsRowSplitted)
                return null;

            // height is read as a percentage. For example, 40 becomes 0.4 here, and the tab item's
            // SplitRow divides by 0.5 again before calling the frame view's SplitRow, so 0.8 is
            // passed on.
            ActiveTabItem.SplitRow(height / 100d);
            HwordAppView appView = null;

            // The bottom view of the column that stays active is returned: RightBottom when
            // columns are split, otherwise LeftBottom.
            if (IsColumnSplitted == true)
                appView = GetView(DocumentTabItem.ViewPos.RightBottom);
            else
                appView = GetView(DocumentTabItem.ViewPos.LeftBottom);

            return appView.GetViewProxy();
        }

        /// <summary>
        /// 현재 Frame에서 appView의 다음 순위 HwordAppView를 반환합니다.
        /// </summary>
        /// <param name="appView"></param>
        /// <returns></returns>
        public HwordAppView GetNextAppView(HwordAppView appView)
        {
            // The position cycles forward through the numeric values 0 to 3 and wraps, skipping
            // positions with no view. If appView is the only view, the loop comes back to it. The
            // tab must hold at least one view, or the loop never ends.
            int idx = (int)appView.ViewPos;
            do
            {
                idx++;
                if (idx >= 4)
                {
                    idx = 0;
                }
            } while (ActiveTabItem.Views.ContainsKey((DocumentTabItem.ViewPos)idx) == false);

            return ActiveTabItem.Views[(DocumentTabItem.ViewPos)idx];
        }

        /// <summary>
        /// 현재 Frame에서 appView의 앞 순위 HwordAppView를 반환합니다.
        /// </summary>
        /// <param name="appView"></param>
        /// <returns></returns>
        public HwordAppView GetPreAppView(HwordAppView appView)
        {
            // Mirror of GetNextAppView: it steps back through 3 to 0 with wraparound and skips
            // empty positions, so the same at-least-one-view rule holds.
            int idx = (int)appView.ViewPos;
            do
            {

                idx--;
                if (idx < 0)
                {
                    idx = 3;
                }
            } while (ActiveTabItem.Views.ContainsKey((DocumentTabItem.ViewPos)idx) == false);

            return ActiveTabItem.Views[(DocumentTabItem.ViewPos)idx];
        }


        /// <summary>
        /// Only the first tab is notified; other tabs keep the old skin until they reach index 0
        /// and get a later change.
        /// </summary>
        public void OnSkinChange()
        {
            if (ActiveTabItem != null)
            {
                ActiveTabItem.OnSkinChange();
            }
        }

        /// <summary>
        /// Forwarded to the first tab only, which passes it to each of its views.
        /// </summary>
        public void OnCoreEventAtRullerManager(int eventid)
        {
            if (ActiveTabItem != null)
            {
                ActiveTabItem.OnCoreEventAtRullerManager(eventid);
            }
        }
        #endregion

        #region HwordDocumentTabItem class
        /// <summary>
        /// One document tab whose base class lays out up to four split views. The views dictionary
        /// keeps the typed HwordAppView for each occupied slot so it can be found and disposed by
        /// position.
        /// </summary>
        public class HwordDocumentTabItem : DocumentTabItem
        {
            Dictionary<ViewPos, HwordAppView> views;
            private HwordFrame currentFrame = null;
            /// <summary>
            /// Public and also written by SetActiveView. Writing the field directly skips the
            /// propagation done by the ActiveView property.
            /// </summary>
            public HwordAppView activeView = null;

            public Dictionary<ViewPos, HwordAppView> Views
            {
                get { return views; }
            }
            public HwordDocProxy DocProxy { get; set; }
            public HwordFrame Frame { get { return currentFrame; } }

            public HwordAppView ActiveView
            {
                get { return activeView; }
                set
                {
                    // The field is set first, then the frame view's ActiveView, whose setter calls
                    // back into SetActiveView with the same value and so does not loop.
                    activeView = value;
                    /// 탭 아이템의 ActiveView 값이 변경이되면 FrameView의 ActiveView도 변경
                    Frame.FrameView.ActiveView = value;
                }
            }

            public void SetActiveView(HwordAppView view)
            {
                activeView = view;
            }

            public HwordDocumentTabItem(Talretec.Controls.Engine engine, HwordFrame frame, HwordDocProxy doc)
                : base(engine)
            {
                currentFrame = frame;
                DocProxy = doc;
                views = new Dictionary<ViewPos, HwordAppView>();

                // Every tab starts with one view in the LeftBottom slot. Other slots are filled
                // only by split changes.
                HwordAppView view = new HwordAppView(frame, doc);
                Caption = this.DocProxy.GetTitle();
                SetView(DocumentTabItem.ViewPos.LeftBottom, view);

                this.Closing += new RoutedEventHandler(OnClosing);
                this.SplitStateChanged += new ItemEventHandler<bool>(OnSplitStateChanged);
                // Assigned only after SetView, so the frame view's setter can find the view. This
                // requires the frame's FrameView to exist already.
                this.ActiveView = view;
                view.LoadedViewHost += new EventHandler(view_LoadedViewHost);
            }

            /// <summary>
            /// One-shot handler: once the view host has loaded, it takes focus and the handler
            /// detaches itself, so later reloads do not steal focus.
            /// </summary>
            void view_LoadedViewHost(object sender, EventArgs e)
            {
                HwordAppView view = sender as HwordAppView;
                
                if (view != null)
                {
                    view.FocusViewHost();
                    view.LoadedViewHost -= view_LoadedViewHost;
                }
            }

            /// <summary>
            /// 탭 아이템 close하기 전 수행되는 이벤트
            /// </summary>
            /// <param name="args"></param>
            private void OnClosing(object sender, RoutedEventArgs args)
            {
                bool closeDocument = true;

                // Only the sole viewer frame on the document runs the full close. With null
                // passed, CloseDocument closes the first tab of the frame view.
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(DocProxy) == 1)
                    closeDocument = Frame.FrameView.CloseDocument(false, null);

                // A successful close disposes this tab and leaves the event unhandled. A failed or
                // cancelled close marks it handled.
                if (closeDocument == true)
                {
                    this.Dispose();
                    args.Handled = false;
                }
                else
                {
                    args.Handled = true;
                }
            }

            bool disposed = false;
            protected override void Dispose(bool disposing)
            {
                if (disposed)
                    return;

                if (disposing)
                {
                    this.Closing -= OnClosing;
                    this.SplitStateChanged -= OnSplitStateChanged;
                    // Each owned view is disposed before the dictionary is cleared, so no
                    // HwordAppView outlives its tab.
                    foreach (KeyValuePair<ViewPos, HwordAppView> view in this.views)
                    {
                        view.Value.Dispose();
                    }

                    this.views.Clear();

                    // After the views are gone, a count of zero viewer frames removes the document
                    // from the document manager. Otherwise only this frame is detached from the
                    // document.
                    if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(DocProxy) == 0)
                    {
                        HwordDocumentManagerProxy.GetInst().RemoveDocument(DocProxy);
                    }
                    else
                    {
                        DocProxy.RemoveFrame(Frame.FrameProxy);
                    }
                }
                base.Dispose(disposing);
                disposed = true;
            }

            /// <summary>
            /// 가로분할, 세로분할 상태 변경 이벤트 핸들러
            /// </summary>
            private void OnSplitStateChanged(object sender, ItemEventArgs<bool> e)
            {
                // A true EventData reconciles the top row with IsRowSplitted: an unsplit layout
                // loses its top views, and a split one gains any missing top view. The engine is
                // told about each new view's window handle.
                if (e.EventData)//split
                {
                    if (!this.IsRowSplitted)
                    {
                        this.RemoveView(ViewPos.LeftTop);
                        if (this.IsColumnSplitted)
                        {
                            this.RemoveView(ViewPos.RightTop);
                        }
                    }
                    else
                    {
                        if (this.GetView(ViewPos.LeftTop) == null)
                        {
                            HwordAppView view = new HwordAppView(this.Frame, this.DocProxy);
                            HwordApp.Instance.EngineSiteProxy.NotifyDocumentOpened(this.DocProxy.GetFilePath(), view.ViewHost.ViewHandle);
                            this.SetView(ViewPos.LeftTop, view);
                        }

                        if (this.IsColumnSplitted && this.GetView(ViewPos.RightTop) == null)
                        {
                            HwordAppView view = new HwordAppView(this.Frame, this.DocProxy);
                            HwordApp.Instance.EngineSiteProxy.NotifyDocumentOpened(this.DocProxy.GetFilePath(), view.ViewHost.ViewHandle);
                            this.SetView(ViewPos.RightTop, view);
                        }
                    }
                }
                else //merge
                {
                    // A false EventData reconciles the right column with IsColumnSplitted in the
                    // same way: RightBottom and, when rows are split, RightTop are removed or
                    // created.
                    if (!this.IsColumnSplitted)
                    {
                        this.RemoveView(ViewPos.RightBottom);
                        if (this.IsRowSplitted)
                        {
                            this.RemoveView(ViewPos.RightTop);
                        }
                    }
                    else
                    {
                        if (this.GetView(ViewPos.RightBottom) == null)
                        {
                            HwordAppView view = new HwordAppView(this.Frame, this.DocProxy);
                            HwordApp.Instance.EngineSiteProxy.NotifyDocumentOpened(this.DocProxy.GetFilePath(), view.ViewHost.ViewHandle);
                            this.SetView(ViewPos.RightBottom, view);
                        }

                        if (this.IsRowSplitted && this.GetView(ViewPos.RightTop) == null)
                        {
                            HwordAppView view = new HwordAppView(this.Frame, this.DocProxy);
                            HwordApp.Instance.EngineSiteProxy.NotifyDocumentOpened(this.DocProxy.GetFilePath(), view.ViewHost.ViewHandle);
                            this.SetView(ViewPos.RightTop, view);
                        }
                    }
                }
            }

            public override void SetView(ViewPos viewPos, System.Windows.FrameworkElement view)
            {
                // The base slot is always set, but an entry already in the dictionary is kept, so
                // a second call for an occupied position neither replaces it nor updates ViewPos.
                // Any view that is not an HwordAppView throws InvalidCastException at the cast.
                base.SetView(viewPos, view);
                if (this.views.ContainsKey(viewPos) == true)
                {
                    return;
                }
                
                this.views[viewPos] = (HwordAppView)view;
                this.views[viewPos].ViewPos = viewPos;
            }

            public HwordAppView GetView(DocumentTabItem.ViewPos viewPos)
            {
                HwordAppView val = null;
                this.views.TryGetValue(viewPos, out val);
                return val;
            }

            public override void RemoveView(ViewPos viewPos)
            {
                // Nothing happens when the base slot is already empty, so removing twice is
                // harmless.
                if (base.GetView(viewPos) == null)
                {
                    return;
                }

                base.RemoveView(viewPos);
                
                HwordAppView view = null;
                if (this.views.TryGetValue(viewPos, out view) == true)
                {
                    view.Dispose();
                    this.views.Remove(viewPos);
                    // The tab's active view passes to whatever ElementAt(Count - 1) returns after
                    // the removal, and the frame view follows through the property setter. At
                    // least one view must remain, or ElementAt throws.
                    this.ActiveView = this.views.ElementAt(views.Count - 1).Value;
                }
            }

            public bool IsLeftBottom(HwordAppView view)
            {
                return (view == this.GetView(ViewPos.LeftBottom));
            }

            public bool IsLeftTop(HwordAppView view)
            {
                return (view == this.GetView(ViewPos.LeftTop));
            }

            public bool IsRightBottom(HwordAppView view)
            {
                return (view == this.GetView(ViewPos.RightBottom));
            }

            public bool IsRightTop(HwordAppView view)
            {
                return (view == this.GetView(ViewPos.RightTop));
            }

            public void SplitRow(double offset)
            {
                if (IsRowSplitted)
                    return;

                // The offset is divided by 0.5 before it is handed on, so an offset of 0.4 arrives
                // as 0.8.
                Frame.FrameView.SplitRow(offset / 0.5);
            }

            public void SplitCol()
            {
                if (IsColumnSplitted)
                    return;

                // A column split always starts at the fixed value 0.5.
                Frame.FrameView.SplitColumn(0.5);
            }

            public void MergeRow()
            {
                if (!IsRowSplitted)
                    return;

                Frame.FrameView.MergeRow();
            }

            public void MergeCol()
            {
                if (!IsColumnSplitted)
                    return;

                Frame.FrameView.MergeColumn();
            }

            public bool IsRulerVisible(int rulerStyle)
            {
                // Reads the tab's active view, which must not be null.
                return ActiveView.IsRulerVisible(rulerStyle);
            }

            public void SetVisibleRuler(int rulerStyle, bool visible)
            {
                HwordAppView leftTopView = GetView(DocumentTabItem.ViewPos.LeftTop);
                HwordAppView leftBottomView = GetView(DocumentTabItem.ViewPos.LeftBottom);
                HwordAppView rightTopView = GetView(DocumentTabItem.ViewPos.RightTop);
                HwordAppView rightBottomView = GetView(DocumentTabItem.ViewPos.RightBottom);

                if (leftTopView != null)
                    leftTopView.SetVisibleRuler(rulerStyle, visible);
                if (leftBottomView != null)
                    leftBottomView.SetVisibleRuler(rulerStyle, visible);
                if (rightTopView != null)
                    rightTopView.SetVisibleRuler(rulerStyle, visible);
                if (rightBottomView != null)
                    rightBottomView.SetVisibleRuler(rulerStyle, visible);
            }

            public void OnSkinChange()
            {
                HwordAppView appView;
                // The loop visits the numeric ViewPos values 0 to 3 and skips positions with no
                // view.
                for (int i = 0; i < 4; i++)
                {
                    if (views.TryGetValue((ViewPos)i, out appView) == true)
                    {
                        appView.ViewHost.ViewProxy.OnSkinChange();
                    }
                }
            }

            public void OnCoreEventAtRullerManager(int eventid)
            {
                HwordAppView appView;
                for (int i = 0; i < 4; i++)
                {
                    if (views.TryGetValue((ViewPos)i, out appView) == true)
                    {
                        appView.GetViewProxy().OnCoreEventAtRullerManager(eventid);
                    }
                }
            }
        }
        #endregion
    }
}
