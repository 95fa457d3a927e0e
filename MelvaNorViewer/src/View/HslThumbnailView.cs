/*
 * Connects a thumbnail list control to the document engine's view proxy for one frame, and keeps
 * the two in step. The constructor builds the control and the proxy. It registers itself as the
 * proxy's update, zoom, scroll and property-change site, and creates an HslUpdateThumbnail that
 * renders items through the control's dispatcher. Control events such as keys, focus, section
 * clicks and double-clicks are forwarded to the proxy or the frame. Proxy callbacks rebuild the
 * whole item list (UpdateResetPage) or adjust single items and sections. Items are looked up first
 * in a bounded FIFO cache keyed by page GUID, then in the control, and only then created. Most
 * incremental notifications do nothing until the first full rebuild after the control has loaded
 * has set isInitView.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;

using Talretec.Office.UI;

using HslAppModule;
using Hsl.Define;
using Hsl.Controls;
using Hsl.Controls.ViewModel;
using Hsl.Controls.Widget;

using HHslCmd = Hsl.Constant.HHslCmd;
using HslDef = Hsl.Define.HslDef;

namespace Hsl.View
{
    /// <summary>
    /// Acts as the site for both sides: the proxy calls back through the Cli interfaces and the
    /// control calls back through IHslThumbnailViewCtrlSite. Subclasses can change zoom use, sorter
    /// behaviour and key pre-handling by overriding the three protected virtual methods.
    /// </summary>
    public class HslThumbnailView : IHslViewSiteCli, IHslViewUpdateCli,
        IHslViewZoomSiteCli, IHslViewScrollSiteCli, IHslThumbnailViewCtrlSite, IHslNotifyPropertyChangedCli, IDisposable
    {
        #region member variable
        /// <summary>
        /// Kept only as a key for HslApp.Instance.GetFrame; every frame-dependent method resolves
        /// the frame again on each call and does nothing if it is missing or this field has been
        /// cleared by Dispose.
        /// </summary>
        private HslFrameProxy m_FrameProxy = null;
        /// <summary>
        /// Fixed at construction; it is passed to the control's constructor, and when true
        /// SetInsertCursor does nothing.
        /// </summary>
        private readonly bool m_IsViewer = false;
        /// <summary>
        /// FIFO of recently used items, capped at HslThumbnailViewItemCache.MaxCacheItemCount by
        /// AddCacheItem and searched linearly by page GUID in GetCacheItem.
        /// </summary>
        private Queue<HslThumbnailViewItemCache> m_CacheItem = null;

        /// <summary>
        /// False until UpdateResetPage completes once. While false, the page, section and property
        /// notifications return at once, and UpdateResetPage adds its items to the control.
        /// ResetView sets it back to false, so the next reset adds the items again.
        /// </summary>
        private bool isInitView = false;
        #endregion

        #region Properties
        /// <summary>
        /// Null after Dispose, which is why nearly every member checks it before use.
        /// </summary>
        public HslThumbnailViewCtrl View { get; private set; }
        /// <summary>
        /// Stores the style given to the constructor, which is also the style the proxy was created
        /// with.
        /// </summary>
        public int ViewStyle { get; private set; } = 0;

        /// <summary>
        /// Reports false rather than throwing once the control has been released.
        /// </summary>
        public bool IsFocused
        {
            get
            {
                if (View == null)
                {
                    return false;
                }

                return View.IsFocused;
            }
        }

        // 썸네일 업데이트 중인지 여부
        public bool IsUpdateThumbnail { get; set; }
        // 썸네일 업데이트 객체
        protected HslUpdateThumbnail UpdateThumbnail { get; set; }

        /// <summary>
        /// 뷰 핸들 객체
        /// </summary>
        private HslViewProxy ViewProxy { get; set; }
        /// <summary>
        /// Optional receiver for thumbnail size and drag notifications; each use checks it for
        /// null.
        /// </summary>
        private IHslThumbnailViewSite NotifyView { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// The order matters here. The control must exist before its ViewSite and Dispatcher are
        /// used, the proxy must exist before the site registrations, and HslUpdateThumbnail needs
        /// both the dispatcher and the proxy. Events are hooked last, so no handler runs against a
        /// half-built object.
        /// </summary>
        public HslThumbnailView(HslFrameProxy frame, int viewStyle, bool isViewer, IHslThumbnailViewSite notifyView)
        {
            // View Event
            NotifyView = notifyView;

            m_FrameProxy = frame;
            m_CacheItem = new Queue<HslThumbnailViewItemCache>();
            m_IsViewer = isViewer;

            // The viewer flag goes into the control as well as into m_IsViewer, so both sides
            // agree on viewer mode.
            this.View = new HslThumbnailViewCtrl(isViewer);
            this.View.ViewSite = this;
            // Dragging starts off disabled for every instance built here.
            this.View.IsEnableDrag = false;

            // 핸들 객체 초기화한다.
            this.ViewProxy = new HslViewProxy(frame.GetMarker(), viewStyle, this);
            this.ViewStyle = viewStyle;
            this.ViewProxy.SetViewUpdate(this);
            this.ViewProxy.SetViewZoomSite(this);
            this.ViewProxy.SetViewScroll(this);
            this.ViewProxy.SetNotifyPropertyChanged(this);

            // The updater gets the control's dispatcher so its rendering work is queued on the UI
            // thread that owns the items.
            this.UpdateThumbnail = new HslUpdateThumbnail(this.View.Dispatcher, this.ViewProxy);

            // The Loaded handler registered here performs the first full rebuild, because
            // UpdateResetPage ignores calls made before the control is loaded.
            RegisterEvent();
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// Runs when the control finishes loading and fills it with pages and sections through
        /// UpdateResetPage.
        /// </summary>
        private void View_ViewLoadedEvent(object sender, RoutedEventArgs e)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            UpdateResetPage(false, false);
        }

        /// <summary>
        /// Passes the selection type to the proxy as its integer value together with the page GUID.
        /// </summary>
        private void View_ExecuteAddSelectPage(object sender, HslAddSelectPageEventArgs args)
        {
            if (ViewProxy == null)
            {
                return;
            }

            ViewProxy.AddSelectPage((int)args.Type, args.PageGuid);
        }

        /// <summary>
        /// Gives the subclass hook the first chance to consume the key, then lets the frame window
        /// check it against shortcuts. A matched shortcut (HasValue) only marks the event handled.
        /// Otherwise the key is translated to a Win32 virtual key and sent to the proxy.
        /// </summary>
        private void View_ExecuteKeyEvent(object sender, KeyEventArgs e)
        {
            if (PreExecuteKeyEvent(e))
            {
                return;
            }

            if (m_FrameProxy == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.GetFrame(m_FrameProxy);

            if (frame == null)
            {
                return;
            }

            // ShortCutMode.Notification is passed with true; the nullable result decides which
            // branch runs. A null result means no shortcut claimed the key.
            if (!frame.FrameWindow.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Notification, true).HasValue)
            {
                ModifierKeys Modifiers = e.KeyboardDevice.Modifiers;
                Key key = e.Key;
                // WPF reports Alt-modified keys as Key.System and IME-handled keys as
                // Key.ImeProcessed; the real key is taken from SystemKey or ImeProcessedKey before
                // it is converted.
                if (key == Key.System)
                {
                    key = e.SystemKey;
                }
                else if (key == Key.ImeProcessed)
                {
                    key = e.ImeProcessedKey;
                }
                // The modifier tests are exact equality, so Shift alone gives (true, false) and
                // Ctrl alone gives (false, true), but Ctrl+Shift gives (false, false).
                e.Handled = ViewProxy.OnKeyEvent(KeyInterop.VirtualKeyFromKey(key), Modifiers == ModifierKeys.Shift, Modifiers == ModifierKeys.Control);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Key-up goes through the same subclass hook but skips shortcut handling and System/IME
        /// translation, and sends only the virtual key to the proxy.
        /// </summary>
        private void View_ExecuteKeyUpEvent(object sender, KeyEventArgs e)
        {
            if (PreExecuteKeyEvent(e))
            {
                return;
            }

            ModifierKeys Modifiers = e.KeyboardDevice.Modifiers;

            e.Handled = ViewProxy.OnKeyUpEvent(KeyInterop.VirtualKeyFromKey(e.Key));
        }

        private void View_SetFocusEvent(object sender, RoutedEventArgs e)
        {
            if (ViewProxy == null)
            {
                return;
            }

            ViewProxy.SetFocus();
        }

        /// <summary>
        /// The control's section index is forwarded unchanged, so control and proxy must number
        /// sections the same way.
        /// </summary>
        private void View_ExecuteSelectSlideSection(object sender, HslSelectSlideSectionEventArgs args)
        {
            if (ViewProxy == null)
            {
                return;
            }

            ViewProxy.SelectSlideSection(args.SectionIndex);
        }

        /// <summary>
        /// Keeps the proxy's expanded state in step with the user's expand or collapse in the
        /// control.
        /// </summary>
        private void View_ExecuteSectionExpandedEvent(object sender, HslSectionExpandedEventArgs args)
        {
            if (ViewProxy == null)
            {
                return;
            }

            ViewProxy.SetSlideSectionExpanded(args.SectionIndex, args.IsExpanded);
        }

        /// <summary>
        /// Resolves the command name through the application command manager and runs it with no
        /// argument; an empty or unknown name does nothing.
        /// </summary>
        private void View_ExecuteAction(object sender, HslActionEventArgs args)
        {
            if (string.IsNullOrEmpty(args.Command))
            {
                return;
            }

            Talretec.Controls.Command cmd = HslApp.CommandManager.GetCommand(args.Command);
            if (cmd != null)
            {
                HslApp.ActorManager.Run(cmd, null);
            }
        }

        /// <summary>
        /// Plays the animation indicator for the page index that the control reports.
        /// </summary>
        private void View_ExecutePreviewAnimation(object sender, HslPreviewAnimationEventArgs e)
        {
            if (ViewProxy != null)
            {
                ViewProxy.ExecuteAnimationIcon(e.PageIndex);
            }
        }

        /// <summary>
        /// Acts only when IsSorter is overridden to return true; it then asks the frame to start
        /// the slide show from the current slide.
        /// </summary>
        private void View_ExecuteMouseDblClick(object sender, RoutedEventArgs e)
        {
            if (IsSorter())
            {
                if (m_FrameProxy == null)
                {
                    return;
                }

                HslFrame frame = HslApp.Instance.GetFrame(m_FrameProxy);

                if (frame == null)
                {
                    return;
                }

                frame.ExecuteAction((int)HHslCmd.ActtSlideShowCurrent);
            }
        }
        #endregion

        #region IHslViewSiteCli
        /// <summary>
        /// Calls Focus only when the control holds neither logical nor keyboard focus, so a view
        /// that already has focus is not moved.
        /// </summary>
        public void SetFocusView()
        {
            if (View == null)
            {
                return;
            }

            if (View.IsFocused == false &&
                View.IsKeyboardFocused == false)
            {
                View.Focus();
            }
        }

        /// <summary>
        /// Returns a boxed Size; an empty Size when the control is gone.
        /// </summary>
        public ValueType GetItemSize(int pageIndex)
        {
            if (View == null)
            {
                return new Size();
            }

            return View.GetItemSize(pageIndex);
        }

        /// <summary>
        /// The argument must be a boxed Point, because the cast throws on any other value type.
        /// </summary>
        public ValueType ClientToScreen(ValueType point)
        {
            if (View == null)
            {
                return new Rect();
            }

            return View.ClientToScreen((Point)point);
        }

        /// <summary>
        /// 애니메이션 다이얼로그를 다시 그리도록한다
        /// </summary>
        public void UpdateAnimationDlg()
        {
            if (m_FrameProxy == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.GetFrame(m_FrameProxy);

            if (frame == null)
            {
                return;
            }

            frame.UpdateAnimationDlg();
        }

        public void CloseLastWorkingPopup()
        {
            if (m_FrameProxy == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.GetFrame(m_FrameProxy);

            if (frame == null)
            {
                return;
            }

            frame.CloseLastWorkingPopup();
        }

        /// <summary>
        /// Returns IntPtr.Zero when there is no frame proxy, otherwise whatever the frame proxy
        /// reports.
        /// </summary>
        public IntPtr GetFrameSite()
        {
            if (m_FrameProxy == null)
            {
                return IntPtr.Zero;
            }

            return m_FrameProxy.GetFrameSite();
        }

        /// <summary>
        /// Always returns IntPtr.Zero here.
        /// </summary>
        public IntPtr GetTalretecOleView()
        {
            return IntPtr.Zero;
        }

        public void ResetTranslateData()
        {
        }
        #endregion

        #region IHslViewUpdateCli
        /// <summary>
        /// Only two states are acted on and every other state is ignored. Both are queued on the
        /// control's dispatcher at Send priority, so the work runs on the UI thread after the
        /// current call returns. eUpdateScreenPage also refreshes every item's page data, while
        /// eUpdateView refreshes only selection, rendering, sections and the insert cursor.
        /// </summary>
        public void Update(ViewUpdateState state, int left, int top, int width, int height, bool isErase)
        {
            switch (state)
            {
                case ViewUpdateState.eUpdateScreenPage:
                    View.Dispatcher.BeginInvoke(new Action(() => UpdateView(true)),
                        DispatcherPriority.Send);
                    break;
                case ViewUpdateState.eUpdateView:
                    View.Dispatcher.BeginInvoke(new Action(() => UpdateView(false)),
                        DispatcherPriority.Send);
                    break;
            }
        }

        /// <summary>
        /// Full rebuild: base size, sections and then every page item, followed by a queued screen
        /// update and scroll reset. Nothing happens until the control is loaded. The first
        /// successful call adds items to the control and sets isInitView, and later calls only
        /// refresh the items already there.
        /// </summary>
        public void UpdateResetPage(bool isAsync, bool isNotInvalidate)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            // 사용자 컨트롤이 로드된 경우에만 수행한다.
            if (View.IsLoaded == false)
            {
                return;
            }

            // Suppresses the control's own events while sections and items are rebuilt; the lock
            // is released near the end, before the screen update is queued.
            View.IsEventLock = true;

            // 1. Base Size를 설정한다.
            View.SetBaseSize(ViewProxy.GetRenderThumbnailSize());

            // 2. 섹션을 모두 지운다.
            View.ClearSection(false);

            // 4. 슬라이드 섹션 정보를 모두 얻는다.
            int sectionCount = ViewProxy.GetSlideSectionCount();
            // One start index per section, filled in section order; GetSectionIndex walks this
            // array to map a page to its section.
            int[] sectionStartIndex = new int[sectionCount];

            for (int index = 0; index < sectionCount; index++)
            {
                HslSlideSection section = ViewProxy.GetSlideSection(index);
                if (section != null)
                {
                    // 섹션을 컨트롤에 추가한다.
                    View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
                    sectionStartIndex[index] = section.GetStartIndex();
                }
            }

            // 5. 페이지를 모두 설정한다.
            var pageSizeRatio = ViewProxy.GetPageSizeRatio();
            // The start index offsets the displayed page numbers, and the updater receives it too
            // so both use the same numbering.
            int startPageIndex = ViewProxy.GetStartPageIndex();
            int pageCount = ViewProxy.GetPageCount();

            if (UpdateThumbnail != null)
            {
                UpdateThumbnail.StartPageIndex = startPageIndex;
            }

            for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
            {
                var pageGUID = ViewProxy.GetPageGUID(pageIndex);
                // Lookup order for each page: cache, then the control's items, then a new item. An
                // item that missed the cache is added to it, so later lookups by GUID are cheap.
                var item = GetCacheItem(pageGUID);            // 캐시에서 찾는다.

                if (item == null)
                {
                    item = View.GetItemAt(pageGUID); // 컨트롤에 있는지 찾는다.

                    if (item == null)
                    {
                        // New items take the current sorter mode and the item style that matches
                        // the control's style.
                        item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, pageGUID, 0,
                            IsSorter(), false, GetThumbnailItemStyle());
                    }

                    AddCacheItem(item);
                }

                // Every item gets the current page ratio, zoom and base width, so a reset also
                // applies any zoom change.
                item.PageAspectRatio = pageSizeRatio;
                item.ViewZoom = View.ZoomModel.Zoom;
                item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
                item.IsUseZoom = IsUseZoom();   // true 이면 줌이 적용되어 그려진다.

                // Marking the item dirty makes it eligible for re-rendering by the updater and by
                // OnIdle.
                item.IsDirty = true;
                // Example: with startPageIndex 1 and pageCount 5, items get PageNumber 1 to 5 and
                // TotalPageNumber 5.
                item.PageNumber = startPageIndex + pageIndex;
                item.TotalPageNumber = startPageIndex + (pageCount - 1);
                item.IsMouseHover = false;

                // Pages before the first valid section start get -1 and end up with no section.
                int sectionIndex = GetSectionIndex(sectionStartIndex, pageIndex);

                if (sectionIndex > -1)
                {
                    item.Section = View.GetSectionItemAt(sectionIndex);
                }
                else
                {
                    item.Section = null;
                }

                UpdateThumbnail.UpdateData(item);

                // Only the first rebuild after construction or ResetView adds items; on later
                // rebuilds the items are only updated where they already are.
                if (isInitView == false)
                {
                    View.AddItem(item);
                }
            }

            View.TotalPageNumber = startPageIndex + (pageCount - 1);
            View.InitPanel();
            View.UpdateGroupDescription();

            // The drag placeholder and the optional new-item placeholder take the same ratio as
            // the pages, so they are drawn at the same shape.
            View.MoveDummyItem.PageAspectRatio = pageSizeRatio;
            if (View.IsExistNewItem)
            {
                View.NewItem.PageAspectRatio = pageSizeRatio;
            }

            View.IsEventLock = false;

            // Queues a page-data refresh at Send priority instead of doing it inline.
            Update(ViewUpdateState.eUpdateScreenPage, 0, 0, 0, 0, false);

            // 스크롤 위치를 유지하는 동작은 함수안에 들어있음.
            ResetScrollPos();

            // From here on the incremental notifications are processed.
            isInitView = true;
        }

        /// <summary>
        /// Lighter refresh for page changes: it queues eUpdateView without rebuilding items, then
        /// restores the scroll position.
        /// </summary>
        public void UpdateChangePage(bool isReDraw)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            // 사용자 컨트롤이 로드된 경우에만 수행한다.
            if (View.IsLoaded == false)
            {
                return;
            }

            // 화면을 갱신한다.
            Update(ViewUpdateState.eUpdateView, 0, 0, 0, 0, false);

            // 스크롤 위치를 유지하는 동작은 함수안에 들어있음.
            ResetScrollPos();
        }

        /// <summary>
        /// Returns at once.
        /// </summary>
        public void UpdateLivePreview()
        {
            // 풀스크린 배경이미지 적용및 리더모드에 사용된다.
            return;
        }

        /// <summary>
        /// Marks one item dirty by its position and queues it with the updater; an index that
        /// matches no item does nothing.
        /// </summary>
        public void UpdateThumbnailPage(int index)
        {
            if (View == null)
            {
                return;
            }

            // 사용자 컨트롤이 로드된 경우에만 수행한다.
            if (View.IsLoaded == false)
            {
                return;
            }

            HslThumbnailViewCtrlItem item = View.GetItemAt(index);

            if (item != null)
            {
                item.IsDirty = true;
                UpdateThumbnail.InsertItem(item);
            }
        }
        #endregion IHslViewUpdateCli

        #region IHslViewZoomSiteCli
        /// <summary>
        /// Falls back to 1.0 when there is no control.
        /// </summary>
        public float GetZoom()
        {
            if (View == null)
            {
                return 1.0f;
            }

            return (float)View.ZoomModel.Zoom;
        }

        /// <summary>
        /// Returns the current zoom, with the same 1.0 fallback.
        /// </summary>
        public float GetFitZoom()
        {
            if (View == null)
            {
                return 1.0f;
            }

            return (float)View.ZoomModel.Zoom;
        }

        /// <summary>
        /// Acts only when the zoom actually changes, and only then reports the resulting item size
        /// to NotifyView.
        /// </summary>
        public void SetRatioZoom(float zoom)
        {
            if (View != null)
            {
                if (View.ZoomModel.Zoom != zoom)
                {
                    View.ZoomModel.Zoom = zoom;

                    if (NotifyView != null)
                    {
                        Size size = GetZoomSize(zoom);

                        NotifyView.SetThumbnailSize(size);
                    }
                }
            }
        }

        /// <summary>
        /// An empty Size when the control is gone, otherwise the size the control computes for that
        /// zoom.
        /// </summary>
        public Size GetZoomSize(float zoom)
        {
            if (View == null)
            {
                return new Size();
            }

            return View.GetZoomSize(zoom);
        }
        #endregion IHslViewZoomSiteCli

        #region IHslViewScrollSiteCli
        /// <summary>
        /// The scroll-site members below do nothing or return neutral values (0, false or an empty
        /// Size); the thumbnail list is positioned only through the ResetScrollPos methods.
        /// </summary>
        public void SetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
        }

        public void ResetScrollSize(int totalX, int totalY, int pageX, int pageY)
        {
        }

        /// <summary>
        /// Queued at Send priority, so it runs after the current rebuild. It checks the control and
        /// proxy again because they may be released before the callback runs. A selected section
        /// scrolls to that section's first item; otherwise the list scrolls to the proxy's working
        /// page.
        /// </summary>
        public void ResetScrollPos()
        {
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null)
                {
                    return;
                }

                int selectSectionIndex = GetSelectSlideSectionIndex();

                if (selectSectionIndex != -1)
                {
                    // 하부 기능에서 함수의 인자로 일치하지 앟는 정수형을 받는다.
                    View.ResetScrollPos(View.GetSectionStartIndex(selectSectionIndex), true, true);
                }
                else
                {
                    // 하부 기능에서 함수의 인자로 일치하지 앟는 정수형을 받는다.
                    View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), false, true);
                }

                // 스크롤 위치 조정시 화면에 보이는 섬네일 업테이트해야 하는 문제가 있음
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Send);
        }

        /// <summary>
        /// Same as the overload without arguments, except that the caller's index is used when no
        /// section is selected; a selected section still takes priority.
        /// </summary>
        public void ResetScrollPos(int index)
        {
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null)
                {
                    return;
                }

                int selectSectionIndex = GetSelectSlideSectionIndex();

                if (selectSectionIndex != -1)
                {
                    // 하부 기능에서 함수의 인자로 일치하지 앟는 정수형을 받는다.
                    View.ResetScrollPos(View.GetSectionStartIndex(selectSectionIndex), true, true);
                }
                else
                {
                    // 하부 기능에서 함수의 인자로 일치하지 앟는 정수형을 받는다.
                    View.ResetScrollPos(index, false, true);
                }

                // 스크롤 위치 조정시 화면에 보이는 섬네일 업테이트해야 하는 문제가 있음
                UpdateVisibleThumbnail();
            }), DispatcherPriority.Send);
        }

        public int GetScrollLimit(int bar)
        {
            return 0;
        }

        public int GetScrollMin(int bar)
        {
            return 0;
        }

        public int GetViewportSize(int bar)
        {
            return 0;
        }

        public bool IsEnableScrollbar(int bar)
        {
            return false;
        }

        public void SetScrollPos(int bar, int pos)
        {
        }

        public int GetScrollPos(int bar)
        {
            return 0;
        }

        public bool IsVisibleScrollbar(int bar)
        {
            return false;
        }

        public Size GetScrollSize(int bar)
        {
            return new Size();
        }

        public bool IsAlwaysShowScrollBar(int bar)
        {
            return false;
        }

        public int GetTrackPos(int bar)
        {
            return 0;
        }
        #endregion IHslViewScrollSiteCli

        #region IHslThumbnailCtrlSite
        /// <summary>
        /// Maps the GUID to a page index through the proxy. It returns an empty string while that
        /// page is still delay-loading, so no tooltip shows for an unrendered page.
        /// </summary>
        public string GetTooltip(string pageGUID)
        {
            if (ViewProxy == null)
            {
                return string.Empty;
            }

            int pageIndex = ViewProxy.GetPageIndex(pageGUID);

            if (ViewProxy.IsDelayLoad(pageIndex))
            {
                //썸네일 Lazy load 중이면 tooltip을 보여주지 않는다. 
                return string.Empty;
            }

            return ViewProxy.GetThumbnailTooltip(pageIndex);
        }

        public void NotifyStartDrag()
        {
            if (NotifyView != null)
            {
                // 썸네일 트랙킹 윈도우 메시지 발생
                NotifyView.NotifyStartDrag();
            }
        }

        public void NotifyEndDrag()
        {
            if (NotifyView != null)
            {
                NotifyView.NotifyEndDrag();
            }
        }

        /// <summary>
        /// The integer is cast straight to HslThumbnailViewCursor.CursorType, so callers must pass
        /// a value of that enum.
        /// </summary>
        public Cursor GetCursor(int type)
        {
#pragma warning disable CS0612 // 형식 또는 멤버는 사용되지 않습니다.
            return HslThumbnailViewCursor.GetCursor((HslThumbnailViewCursor.CursorType)type);
#pragma warning restore CS0612 // 형식 또는 멤버는 사용되지 않습니다.
        }

        /// <summary>
        /// Reports the item widths at zoom 1.5 and 0.1 as the maximum and minimum thumbnail sizes.
        /// </summary>
        public void NotifyUpdateViewLayout()
        {
            if (NotifyView != null)
            {
                NotifyView.SetThumbnailMaxMinSize(GetZoomSize(1.5f).Width, GetZoomSize(0.1f).Width);
            }
        }

        /// <summary>
        /// -1 means there is no proxy; ResetScrollPos passes the value to the control.
        /// </summary>
        public int GetWorkingPageIndex()
        {
            if (ViewProxy == null)
            {
                return -1;
            }

            return ViewProxy.GetWorkingPageIndex();
        }

        /// <summary>
        /// -1 means no section is selected; ResetScrollPos and SetSelectPage both branch on this
        /// value.
        /// </summary>
        public int GetSelectSlideSectionIndex()
        {
            if (ViewProxy == null)
            {
                return -1;
            }

            return ViewProxy.GetSelectSlideSectionIndex();
        }

        public void NotifyUpdateThumbnail()
        {
            UpdateVisibleThumbnail();
        }
        #endregion IHslThumbnailCtrlSite

        #region IHslNotifyPropertyChangedCli
        /// <summary>
        /// Only property type 2 is handled. It renumbers every item from the proxy's current start
        /// index and page count, then invalidates the control's measure so the layout is redone.
        /// Other types, and any call before the first rebuild, are ignored.
        /// </summary>
        public void NotifyChangeProperty(int type)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // 변경되면 다시 그려질 수 있도록 업데이트 해 주어야 한다.
            switch (type)
            {
                case 2:
                    {
                        int startPageIndex = ViewProxy.GetStartPageIndex();
                        int pageCount = ViewProxy.GetPageCount();

                        if (UpdateThumbnail != null)
                        {
                            UpdateThumbnail.StartPageIndex = startPageIndex;
                        }

                        UpdateItems(startPageIndex, pageCount);

                        View.InvalidateMeasure();
                    }
                    break;
            }
        }

        /// <summary>
        /// Refreshes the item for one page. A cache hit is marked dirty and queued. On a cache miss
        /// the control's items are scanned instead.
        /// </summary>
        public void NotifyChangePageProperty(string id, int type, bool isDirect)
        {
            if (View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            var item = GetCacheItem(id);

            if (item != null)
            {
                item.IsDirty = true;
                UpdateThumbnailItem(item);
            }
            else
            {
                int itemCount = View.GetCount();

                for (int i = 0; i < itemCount; i++)
                {
                    HslThumbnailViewCtrlItem _item = View.GetItemAt(i);

                    if (_item == null)
                    {
                        continue;
                    }

                    // The transition check sits inside the loop, so for this type every item's
                    // data is refreshed and the loop never stops at the GUID match.
                    if (type == HslChangeType.ePropertyTransition) // 13
                    {
                        if (UpdateThumbnail != null)
                        {
                            UpdateThumbnail.UpdateData(_item);
                        }

                        continue;
                    }

                    // Only the first item with a matching GUID is refreshed, after which the
                    // method returns.
                    if (_item.PageGUID == id)
                    {
                        _item.IsDirty = true;
                        UpdateThumbnailItem(_item);
                        return;
                    }
                }
            }
        }

        //슬라이드가 추가됐을 때
        public void AddSlidePage(string id)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // Same lookup order as UpdateResetPage; an item found in the control or newly created
            // is added to the cache.
            HslThumbnailViewCtrlItem item = GetCacheItem(id);

            if (item == null)
            {
                item = View.GetItemAt(id);             // 컨트롤에 있는 목록에서  찾는다.

                if (item == null)
                {
                    item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0,
                        IsSorter(), false, GetThumbnailItemStyle());
                }

                AddCacheItem(item);
            }

            var pageSizeRatio = ViewProxy.GetPageSizeRatio();
            int startPageIndex = ViewProxy.GetStartPageIndex();
            int pageCount = ViewProxy.GetPageCount();
            // The count is read before AddItem, so it equals the new item's index at the end of
            // the list.
            int itemCount = View.GetCount();

            item.PageAspectRatio = pageSizeRatio;
            item.ViewZoom = View.ZoomModel.Zoom;
            item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
            item.IsUseZoom = IsUseZoom();

            item.IsDirty = true;
            // Example: with startPageIndex 1 and four existing items, the appended slide gets
            // PageNumber 5.
            item.PageNumber = startPageIndex + itemCount;
            item.TotalPageNumber = startPageIndex + (pageCount - 1);
            item.IsMouseHover = false;
            // Flags this item for the add/remove animation effect.
            item.IsAnimationEffect = true;

            View.AddItem(item);

            // Renumbers every item after the add and then sets only this item's section,
            // refreshing the grouped view.
            UpdateItems(startPageIndex, pageCount);
            UpdateSection(item, false);
        }

        // 슬라이드가 삽입됐을 때
        public void InsertSlidePage(string id, int index)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // Like AddSlidePage, but the item is placed at the given index and numbered from it.
            HslThumbnailViewCtrlItem item = GetCacheItem(id);

            if (item == null)
            {
                item = View.GetItemAt(id);

                if (item == null)
                {
                    item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0,
                        IsSorter(), false, GetThumbnailItemStyle());
                }

                AddCacheItem(item);
            }

            var pageSizeRatio = ViewProxy.GetPageSizeRatio();
            int startPageIndex = ViewProxy.GetStartPageIndex();
            int pageCount = ViewProxy.GetPageCount();

            item.PageAspectRatio = pageSizeRatio;
            item.ViewZoom = View.ZoomModel.Zoom;
            item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
            item.IsUseZoom = IsUseZoom();

            item.IsDirty = true;
            // Example: startPageIndex 1 and index 2 give PageNumber 3; UpdateItems then renumbers
            // the items that follow.
            item.PageNumber = startPageIndex + index;
            item.TotalPageNumber = startPageIndex + (pageCount - 1);
            item.IsMouseHover = false;
            item.IsAnimationEffect = true;

            View.InsertItem(item, index);

            UpdateItems(startPageIndex, pageCount);
            UpdateSection(item, false);
        }

        // 슬라이드가 변경 됐을 떄
        public void SwapSlidePage(string id, int index)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // Replaces the item at the given position with the one for this GUID, then renumbers
            // the items and sets the replaced item's section.
            HslThumbnailViewCtrlItem item = GetCacheItem(id);

            if (item == null)
            {
                item = View.GetItemAt(id);

                if (item == null)
                {
                    item = new HslThumbnailViewCtrlItem(HslApp.ControlEngine, id, 0,
                        IsSorter(), false, GetThumbnailItemStyle());
                }

                AddCacheItem(item);
            }

            var pageSizeRatio = ViewProxy.GetPageSizeRatio();
            int startPageIndex = ViewProxy.GetStartPageIndex();
            int pageCount = ViewProxy.GetPageCount();

            item.PageAspectRatio = pageSizeRatio;
            item.ViewZoom = View.ZoomModel.Zoom;
            item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
            item.IsUseZoom = IsUseZoom();

            item.IsDirty = true;
            item.PageNumber = startPageIndex + index;
            item.TotalPageNumber = startPageIndex + (pageCount - 1);
            item.IsMouseHover = false;
            item.IsAnimationEffect = true;

            View.SetItem(item, index);

            UpdateItems(startPageIndex, pageCount);
            UpdateSection(item, false);
        }

        // 슬라이드가 삭제됐을 때
        public void RemoveSlidePage(string id)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // Removal needs an existing item; if the GUID is in neither the cache nor the control,
            // nothing happens.
            HslThumbnailViewCtrlItem item = GetCacheItem(id);

            if (item == null)
            {
                item = View.GetItemAt(id);

                if (item == null)
                {
                    return;
                }

                // An item found only in the control is still cached even though it is being
                // removed, so a later Add or Insert with the same GUID finds it in the cache.
                AddCacheItem(item);
            }

            item.IsAnimationEffect = true;
            View.RemoveItem(item);

            int startPageIndex = ViewProxy.GetStartPageIndex();
            int pageCount = ViewProxy.GetPageCount();

            UpdateItems(startPageIndex, pageCount);
            // Renumbers the remaining items and refreshes the grouped view.
            UpdateSection(item, false);
        }

        // 슬라이드 마스터가 추가 됐을 때
        public void AddSlideMaster(string id)
        {
            // Sorter에서 사용합니다. 뷰에서 호출됩니다. 뷰에서 함수가 정의되어 있지 않기 때문에 여기 새로 정의합니다.
            // 더 이상 개발이 되지 않습니다.
        }

        // 슬라이드 마스터가 삽입됐을 떄
        public void InsertSlideMaster(string id, int index)
        {
            // Sorter에서 사용합니다. 뷰에서 호출됩니다. 뷰에서 함수가 정의되어 있지 않기 때문에 여기 새로 정의합니다.
            // 더 이상 개발이 되지 않습니다.
        }

        // 슬라이드 마스터가 변경 됐을 떄
        public void SwapSlideMaster(string id, int index)
        {
            // Sorter에서 사용합니다. 뷰에서 호출됩니다. 뷰에서 함수가 정의되어 있지 않기 때문에 여기 새로 정의합니다.
            // 더 이상 개발이 되지 않습니다.
        }

        // 슬라이드 마스터가 제거됐을 떄
        public void RemoveSlideMaster(string id)
        {
            // Sorter에서 사용합니다. 뷰에서 호출됩니다. 뷰에서 함수가 정의되어 있지 않기 때문에 여기 새로 정의합니다.
            // 더 이상 개발이 되지 않습니다.
        }

        // 슬라이드 레이아웃이 추가 됐을 떄
        public void AddSlideLayout(string id, string masterId)
        {
            // Sorter에서 사용합니다. 뷰에서 호출됩니다. 뷰에서 함수가 정의되어 있지 않기 때문에 여기 새로 정의합니다.
            // 더 이상 개발이 되지 않습니다.
        }

        // 슬라이드 레이아웃이 삽입됐을 떄
        public void InsertSlideLayout(string id, int index, string masterId)
        {
            // 레이아웃추가/삭제시 Section에서 마스터 슬라이드가 추가/삭제되는 문제가 있었다.
        }

        // 슬라이드 레이아웃이 제거됐을 떄
        public void RemoveSlideLayout(string id, string masterId)
        {
            // 레이아웃추가/삭제시 Section에서 마스터 슬라이드가 추가/삭제되는 문제가 있었다.
        }

        /// <summary>
        ///  슬라이드 섹션을 설정합니다.
        /// </summary>
        public void SetSlideSections()
        {
            // All four section notifications do the same work: rebuild the sections and reassign
            // every item, refresh the grouping, then reapply each section's title and expanded
            // state.
            if (View == null || ViewProxy == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            UpdateSection(true);
            View.UpdateGroupDescription();
            SetSection();
        }

        /// <summary>
        /// 슬라이드 섹션을 추가합니다.
        /// </summary>
        public void AddSlideSection()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            UpdateSection(true);
            View.UpdateGroupDescription();
            SetSection();
        }

        /// <summary>
        /// 슬라이드 섹션을 삽입합니다.
        /// </summary>
        public void InsertSlideSection()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            UpdateSection(true);
            View.UpdateGroupDescription();
            SetSection();
        }

        /// <summary>
        /// 슬라이드 섹션을 삭제합니다.
        /// </summary>
        public void RemoveSlideSection()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            UpdateSection(true);
            View.UpdateGroupDescription();
            SetSection();
        }

        /// <summary>
        /// 슬라이드 섹션 속성을 갱신합니다.
        /// </summary>
        /// <param name="id">섹션 아이디</param>
        public void NotifySectionProperty(string id)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            if (isInitView == false)
            {
                return;
            }

            // Looks the section up by id; an unknown id does nothing.
            HslSlideSection section = ViewProxy.GetSlideSection(id);
            if (section == null)
            {
                return;
            }

            // The event lock keeps the title and expand change from being reported back to the
            // proxy as a user action.
            View.IsEventLock = true;
            View.SetSectionProperty(id, section.GetTitle(), section.IsExpand());
            View.IsEventLock = false;
        }
        #endregion IHslNotifyPropertyChangedCli

        #region implement IDisposable
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Runs at most once because of the disposed flag. Events are unhooked first, while the
        /// control still exists, and then cached items, the updater, the control and the proxy are
        /// released in that order. Every member that checks View or ViewProxy for null relies on
        /// these fields being cleared.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();

                // 캐시에 가지고 있는 items에 대한 처리
                if (m_CacheItem != null)
                {
                    // Each cache entry is disposed before the queue is emptied and dropped.
                    foreach (HslThumbnailViewItemCache cacheItem in m_CacheItem)
                    {
                        cacheItem.Dispose();
                    }

                    m_CacheItem.Clear();
                    m_CacheItem = null;
                }

                UpdateThumbnail.Dispose();
                UpdateThumbnail = null;

                View.Dispose();
                View = null;

                ViewProxy.Dispose();
                ViewProxy = null;

                m_FrameProxy = null;

                NotifyView = null;
            }

            disposed = true;
        }
        #endregion

        #region virtual function
        /// <summary>
        /// Default: items are drawn without zoom (IsUseZoom is false).
        /// </summary>
        protected virtual bool IsUseZoom()
        {
            return false;
        }

        /// <summary>
        /// Default: not a sorter, so double-click does nothing and new items are built in
        /// non-sorter mode.
        /// </summary>
        protected virtual bool IsSorter()
        {
            return false;
        }

        /// <summary>
        /// Default: never consumes the key, so shortcut and proxy handling always run.
        /// </summary>
        protected virtual bool PreExecuteKeyEvent(KeyEventArgs e)
        {
            return false;
        }
        #endregion

        #region update function
        /// <summary>
        /// Gives focus to both the proxy and the control, proxy first.
        /// </summary>
        public void SetFocus()
        {
            // View Handle
            if (ViewProxy != null)
            {
                ViewProxy.SetFocus();
            }

            // 썸네일 View
            if (View != null)
            {
                View.Focus();
            }
        }

        /// <summary>
        /// Only the proxy is serialized; the control has no state of its own to save here.
        /// </summary>
        public void Serialize(bool isSave)
        {
            // View Handle
            if (ViewProxy != null)
            {
                ViewProxy.Serialize(isSave);
            }
        }

        /// <summary>
        /// Stops the virtualizing panel from measuring while a splitter is dragged and resumes it
        /// on Complete; other drag states leave it unchanged.
        /// </summary>
        public void SetSplitterState(HslDef.SplitterDragState state)
        {
            if (View == null)
            {
                return;
            }

            switch (state)
            {
                case HslDef.SplitterDragState.Start:
                    View.IsStopMeasureVirtualPanel = true;
                    break;
                case HslDef.SplitterDragState.Complete:
                    View.IsStopMeasureVirtualPanel = false;
                    break;
            }
        }

        // 슬라이드 쇼 종료에서만 호출함.(Sorter 에서 호출)
        public void ResetView()
        {
            // Disposes and empties the cache, clears the control's scroll, sections and items, and
            // resets isInitView. The next UpdateResetPage then adds the items to the control again
            // instead of only updating them.
            if (View == null)
            {
                return;
            }

            // 캐시에 가지고 있는 items에 대한 처리
            if (m_CacheItem != null)
            {
                foreach (HslThumbnailViewItemCache cacheItem in m_CacheItem)
                {
                    cacheItem.Dispose();
                }

                m_CacheItem.Clear();
            }

            // 명시적으로 삭제 해야 함.(그냥 지우면 Animation 이 재생됨. 문제 확인 못함)
            View.ResetScroll();
            View.ClearSection(true);
            View.Clear(true);

            isInitView = false;
        }

        // 모니터 변경 시에만 사용함.
        public void ResetScrollPosWorkPage()
        {
            // Scrolls straight to the working page without queuing, ignoring any selected section,
            // and with flags that differ from the ResetScrollPos methods.
            if (View == null || ViewProxy == null)
            {
                return;
            }

            View.ResetScrollPos(ViewProxy.GetWorkingPageIndex(), true, false);
        }

        /// <summary>
        /// IsUpdateThumbnail works as a coalescing flag. While one size update is queued at
        /// Background priority, further calls are dropped, and the flag clears when the queued work
        /// has run, whether or not the proxy was asked to update.
        /// </summary>
        public void UpdateViewSize()
        {
            if (IsUpdateThumbnail == false)
            {
                IsUpdateThumbnail = true;

                // 숨겨진 뷰의 보이는 동작은 이곳에서 수행된다.
                View.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (ViewProxy != null)
                    {
                        if (View.IsLoaded)
                        {
                            ViewProxy.UpdateViewSize();
                        }
                    }

                    IsUpdateThumbnail = false;
                }), DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Idle-time prefetch around the visible range, where Key is the first visible index and
        /// Value the last. It checks the two items after the range and queues the first dirty one,
        /// then the two before it. Example: visible 10 to 14 checks 15 and 16, then 9 and 8, so
        /// each call queues at most two items.
        /// </summary>
        public void OnIdle()
        {
            if (UpdateThumbnail == null || View == null)
            {
                return;
            }

            KeyValuePair<int, int> idx = View.GetVisibleThumbnailIndex(true);

            // -1 on either end means no visible range is known, so nothing is prefetched.
            if (idx.Key == -1 || idx.Value == -1)
            {
                return;
            }

            int itemcount = View.GetCount();

            // Stops at the end of the list; a break after queuing limits this side to one item per
            // call.
            for (int i = idx.Value + 1; i < idx.Value + 3; i++)
            {
                if (i >= itemcount)
                {
                    break;
                }

                HslThumbnailViewCtrlItem item = View.GetItemAt(i);

                if (item == null)
                {
                    continue;
                }

                if (item.IsDirty == true)
                {
                    UpdateThumbnail.AddItem(item);
                    break;
                }
            }

            // Stops below index 0; returning after queuing limits this side to one item as well.
            for (int i = idx.Key - 1; i > idx.Key - 3; i--)
            {
                if (i < 0)
                {
                    break;
                }

                HslThumbnailViewCtrlItem item = View.GetItemAt(i);

                if (item == null)
                {
                    continue;
                }

                if (item.IsDirty == true)
                {
                    UpdateThumbnail.AddItem(item);
                    return;
                }
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Every handler added here must be removed in UnregisterEvent, which Dispose calls.
        /// </summary>
        private void RegisterEvent()
        {
            if (View == null)
            {
                return;
            }

            View.ViewLoadedEvent += View_ViewLoadedEvent;
            View.ExecuteAddSelectPage += View_ExecuteAddSelectPage;
            View.ExecuteKeyEvent += View_ExecuteKeyEvent;
            View.ExecuteKeyUpEvent += View_ExecuteKeyUpEvent;
            View.SetFocusEvent += View_SetFocusEvent;
            View.ExecuteSelectSlideSection += View_ExecuteSelectSlideSection;
            View.ExecuteSectionExpandedEvent += View_ExecuteSectionExpandedEvent;
            View.ExecuteAction += View_ExecuteAction;
            View.ExecutePreviewAnimation += View_ExecutePreviewAnimation;
            View.ExecuteMouseDblClick += View_ExecuteMouseDblClick;
        }

        private void UnregisterEvent()
        {
            if (View == null)
            {
                return;
            }

            View.ViewLoadedEvent -= View_ViewLoadedEvent;
            View.ExecuteAddSelectPage -= View_ExecuteAddSelectPage;
            View.ExecuteKeyEvent -= View_ExecuteKeyEvent;
            View.ExecuteKeyUpEvent -= View_ExecuteKeyUpEvent;
            View.SetFocusEvent -= View_SetFocusEvent;
            View.ExecuteSelectSlideSection -= View_ExecuteSelectSlideSection;
            View.ExecuteSectionExpandedEvent -= View_ExecuteSectionExpandedEvent;
            View.ExecuteAction -= View_ExecuteAction;
            View.ExecutePreviewAnimation -= View_ExecutePreviewAnimation;
            View.ExecuteMouseDblClick -= View_ExecuteMouseDblClick;
        }

        /// <summary>
        /// Linear search over the cache; a null or empty GUID returns null at once, and a matching
        /// entry yields its item as a control item.
        /// </summary>
        private HslThumbnailViewCtrlItem GetCacheItem(string pageGUID)
        {
            if (string.IsNullOrEmpty(pageGUID))
            {
                return null;
            }

            foreach (HslThumbnailViewItemCache cacheItem in m_CacheItem)
            {
                if (cacheItem.PageGUID == pageGUID)
                {
                    return cacheItem.Item as HslThumbnailViewCtrlItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Keeps the queue at its cap by dropping the oldest entry before adding a new one. There
        /// is no duplicate check, so callers add an item only after GetCacheItem has missed.
        /// </summary>
        public void AddCacheItem(HslThumbnailViewCtrlItem item)
        {
            if (m_CacheItem.Count == HslThumbnailViewItemCache.MaxCacheItemCount)
            {
                m_CacheItem.Dequeue();
            }

            m_CacheItem.Enqueue(new HslThumbnailViewItemCache(item.PageGUID, item));
        }

        /// <summary>
        /// Rebuilds the control's selection from the proxy under the event lock. Section selection
        /// is all, none (-1) or a single index, and the selected page indexes are then applied.
        /// </summary>
        private void SetSelectPage()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            View.IsEventLock = true;

            // 선택한 컨트롤을 모두 해제한다.
            View.SelectedItems.Clear();

            // 섹션을 선택한다.
            if (ViewProxy.IsAllSelectSlideSection())
            {
                View.SelectAllSection(true);
            }
            else
            {
                int selectSectionIndex = ViewProxy.GetSelectSlideSectionIndex();

                if (selectSectionIndex == -1)
                {
                    View.SelectAllSection(false);
                }
                else
                {
                    View.SelectSection(selectSectionIndex);
                }
            }

            // 페이지를 선택한다.
            List<int> selectPageIndexs = ViewProxy.GetSelectPageIndexs();
            View.SetSelectedItemsIndex(selectPageIndexs);

            View.IsEventLock = false;
        }

        /// <summary>
        /// Copies each section's title and expanded state into the control by index under the event
        /// lock; null sections are skipped.
        /// </summary>
        private void SetSection()
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            // 섹션 속성 정보를 설정한다.
            View.IsEventLock = true;

            int sectionCount = ViewProxy.GetSlideSectionCount();

            for (int index = 0; index < sectionCount; index++)
            {
                HslSlideSection section = ViewProxy.GetSlideSection(index);
                if (section == null)
                {
                    continue;
                }
                View.SetSectionProperty(index, section.GetTitle(), section.IsExpand());
            }

            View.IsEventLock = false;
        }

        /// <summary>
        /// Renumbers items by their position in the control and reapplies the current zoom.
        /// Example: start 1 and three items give PageNumber 1, 2 and 3.
        /// </summary>
        private void UpdateItems(int startPageIndex, int pageCount)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            int itemCount = View.GetCount();

            for (int index = 0; index < itemCount; index++)
            {
                HslThumbnailViewCtrlItem item = View.GetItemAt(index);

                if (item != null)
                {
                    item.ViewZoom = View.ZoomModel.Zoom;        // 확대 및 축소 비율을 반영해주어야 한다.
                    item.BaseSizeWidth = View.ZoomModel.BaseSize.Width;
                    item.PageNumber = startPageIndex + index;
                    item.TotalPageNumber = startPageIndex + (pageCount - 1);
                }
            }
        }

        /// <summary>
        /// 슬라이드 섹션 정보를 설정한다.
        /// </summary>
        /// <param name="item">썸네일 항목</param>
        /// <param name="isClear">소속 섹션을 초기화할지 여부</param>
        private void UpdateSection(HslThumbnailViewCtrlItem item, bool isClear)
        {
            if (item == null)
            {
                return;
            }

            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isClear)
            {
                View.ClearSection(false);
            }

            // 슬라이드 섹션을 구성한다.
            int sectionCount = ViewProxy.GetSlideSectionCount();

            // 섹션이 없으면 종료한다.
            if (sectionCount == 0)
            {
                return;
            }

            // Null sections leave their slot at the array default of 0.
            int[] sectionStartIndex = new int[sectionCount];

            for (int index = 0; index < sectionCount; index++)
            {
                HslSlideSection section = ViewProxy.GetSlideSection(index);
                if (section == null)
                {
                    continue;
                }

                if (isClear)
                {
                    View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
                }
                sectionStartIndex[index] = section.GetStartIndex();
            }

            int itemIndex = View.IndexOf(item);
            int sectionIndex = GetSectionIndex(sectionStartIndex, itemIndex);

            if (sectionIndex > -1)
            {
                item.Section = View.GetSectionItemAt(sectionIndex);
            }
            else
            {
                item.Section = null;
            }

            // The grouped view is refreshed only when sections were not rebuilt here; callers that
            // pass true follow with UpdateGroupDescription.
            if (isClear == false)
            {
                View.CollectionView.Refresh();
            }
        }

        /// <summary>
        /// Version for all items. Unlike the single-item overload it does not return on zero
        /// sections, so every item then gets a null section.
        /// </summary>
        private void UpdateSection(bool isClear)
        {
            if (ViewProxy == null || View == null)
            {
                return;
            }

            if (isClear)
            {
                View.ClearSection(false);
            }

            // 슬라이드 섹션을 구성한다.
            int sectionCount = ViewProxy.GetSlideSectionCount();
            int[] sectionStartIndex = new int[sectionCount];

            for (int index = 0; index < sectionCount; index++)
            {
                HslSlideSection section = ViewProxy.GetSlideSection(index);

                if (section == null)
                {
                    continue;
                }

                if (isClear)
                {
                    View.AddSection(new HslSectionItem(section.GetGuid(), section.GetTitle(), section.IsExpand()));
                }

                sectionStartIndex[index] = section.GetStartIndex();
            }

            {
                int itemCount = View.GetCount();

                for (int index = 0; index < itemCount; index++)
                {
                    var item = View.GetItemAt(index);

                    if (item != null)
                    {
                        var sectionIndex = GetSectionIndex(sectionStartIndex, index);

                        if (sectionIndex > -1)
                        {
                            item.Section = View.GetSectionItemAt(sectionIndex);
                        }
                        else
                        {
                            item.Section = null;
                        }
                    }
                }
            }

            if (isClear == false)
            {
                View.CollectionView.Refresh();
            }
        }

        /// <summary>
        /// Copies the proxy's insert position into the control, except in viewer mode or when the
        /// proxy has no cursor. The adorner redraw is queued at Background priority, and the cursor
        /// object is disposed once its values are copied.
        /// </summary>
        private void SetInsertCursor()
        {
            if (View == null || ViewProxy == null || (m_IsViewer == true))
            {
                return;
            }

            HslThumbnailInsertCursor cursor = ViewProxy.GetInsertCursor();
            if (cursor == null)
            {
                return;
            }

            View.IsEventLock = true;

            View.InsertData = new HslThumbnailInsertData(cursor.GetGroupIndex(), cursor.GetItemIndex(), cursor.IsValid());

            View.IsEventLock = false;

            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null)
                {
                    return;
                }

                View.UpdateAdorner();
            }), DispatcherPriority.Background);

            cursor.Dispose();
            cursor = null;
        }

        /// <summary>
        /// 뷰 정보를 갱신한다.
        /// </summary>
        /// <param name="isUpdatePageData">페이지 정보를 갱신할지 여부</param>
        private void UpdateView(bool isUpdatePageData)
        {
            if (View == null || ViewProxy == null)
            {
                return;
            }

            // 사용자 컨트롤이 로드된 경우에만 수행한다.
            if (View.IsLoaded == false)
            {
                return;
            }

            // Horizontal style reinitialises its panel before the refresh.
            if (View.ThumbnailItemStyle == HslThumbnailViewCtrl.ItemStyle.Horizontal)
            {
                View.InitPanel();
            }

            if (View.IsLoaded == false)
            {
                return;
            }

            // 1. 화면 데이터를 갱신한다.
            if (isUpdatePageData)
            {
                // 1.1. 수정된 비율을 반영한다.
                int itemCount = View.GetCount();

                for (int index = 0; index < itemCount; index++)
                {
                    HslThumbnailViewCtrlItem item = View.GetItemAt(index);

                    if (item == null)
                    {
                        continue;
                    }

                    item.ViewZoom = View.ZoomModel.Zoom;
                }

                // 1.2. 썸네일 데이터를 설정한다.
                int pageCount = ViewProxy.GetPageCount();

                // Pages found in neither the cache nor the control are skipped, so the refresh
                // never creates items.
                for (int index = 0; index < pageCount; index++)
                {
                    var pageGUID = ViewProxy.GetPageGUID(index);
                    var item = GetCacheItem(pageGUID);
                    if (item == null)
                    {
                        item = View.GetItemAt(pageGUID); // 컨트롤에 있는지 찾는다.
                        if (item == null)
                        {
                            continue;
                        }

                        AddCacheItem(item);
                    }

                    if (item != null)
                    {
                        UpdateThumbnail.UpdateData(item);
                    }
                }
            }

            // 1.3 선택된 페이지 정보를 갱신한다.
            SetSelectPage();

            // UpdateView에 DrawEngineProxy2와 RenderThumbnail가 반복적으로 호출되지 않도록 코드를 수정함.
            UpdateThumbnail.UpdateDirect(View.GetItemAt(ViewProxy.GetWorkingPageIndex()));
            UpdateVisibleThumbnail();

            SetSection();

            // 4. 콘트롤을 설정한다.
            SetInsertCursor();

            HslApp.ControlEngine.UpdaterManager.Update(0);
        }

        /// <summary>
        /// 섹션 인덱스를 구한다
        /// 페이지 인덱스가 -1이면 해당 없음
        /// </summary>
        /// <param name="sectionStartIndex"></param>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        private int GetSectionIndex(int[] sectionStartIndex, int pageIndex)
        {
            int sectionIndex = -1;
            int index = 0;

            foreach (int startIndex in sectionStartIndex)
            {
                // section 안에 pagei 없으면 건너뜀
                if (startIndex == -1)
                {
                    index++;
                    continue;
                }

                // section 안에 pagei 있으면 섹션을 기억해둠
                if (pageIndex >= startIndex)
                {
                    sectionIndex = index;
                }

                // 페이지를 찾았으면 종료
                if (pageIndex < startIndex)
                {
                    break;
                }

                index++;
            }

            return sectionIndex;
        }

        /// <summary>
        /// Refreshes the item's data and queues it with the updater; nothing happens once any of
        /// the three objects is gone.
        /// </summary>
        private void UpdateThumbnailItem(HslThumbnailViewCtrlItem item)
        {
            if (View == null || ViewProxy == null || UpdateThumbnail == null)
            {
                return;
            }

            UpdateThumbnail.UpdateData(item);
            UpdateThumbnail.AddItem(item);
        }

        /// <summary>
        /// Queued at Background priority, so the visible range is read after pending layout has
        /// run. The nulls are checked again inside the callback because the object may be disposed
        /// in between.
        /// </summary>
        private void UpdateVisibleThumbnail()
        {
            // 숨겨진 뷰의 보이는 시점에서 호출 할 수 있도록 수정함.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (View == null || ViewProxy == null || UpdateThumbnail == null)
                {
                    return;
                }

                UpdateThumbnail.AddItems(View.GetVisibleItems());
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Matches the item style to the control's style; the fallback is vertical, including when
        /// the control is gone.
        /// </summary>
        private HslThumbnailViewCtrlItem.ItemStyle GetThumbnailItemStyle()
        {
            if (View == null)
            {
                return HslThumbnailViewCtrlItem.ItemStyle.Vertical;
            }

            if (View.ThumbnailItemStyle == HslThumbnailViewCtrl.ItemStyle.Horizontal)
            {
                return HslThumbnailViewCtrlItem.ItemStyle.Horizontal;
            }

            return HslThumbnailViewCtrlItem.ItemStyle.Vertical;
        }
        #endregion
   }
}
