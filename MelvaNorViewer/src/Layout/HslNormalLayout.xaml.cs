/*
 * Lays out the normal editing screen as a WPF grid: a side column that holds either a thumbnail
 * list or an outline view, and a right pane split into an editor area above and a notes area
 * below. The editor area holds up to four editor views for split-screen display. Sizes are kept as
 * ratios of FixedUnit together with splitter states (minimized, restored, maximized) in the layout
 * manager's NormalViewProperty. The grid's column and row definitions are recomputed from those
 * values on load, on resize, on serialization and when splitter drags complete. Splitter and
 * workspace drags forward OnEnterSizeMove, ResizingStarted, ResizingDelta and ResizingCompleted to
 * the visible views. The constructor registers events and Dispose detaches them and disposes every
 * child view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Talretec.Controls.Native;
using Hsl.View;
using Hsl.Define;
using Hsl.Layout.Animation;
using Talretec.Controls.Manager;

namespace Hsl.Layout
{
    /// <summary>
    /// HslNormalLayout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HslNormalLayout : Grid, IHslViewLayout, IHslThumbnailViewSite, IDisposable
    {
        #region private variable
        /// <summary>
        /// Supplies FrameProxy and NormalViewProperty, which hold every ratio, limit and splitter
        /// state read and written here. Dispose sets it to null. SetFocusActiveView and
        /// OnMouseWheel return early when it is null, but most other members dereference it
        /// directly, so they must not run after Dispose.
        /// </summary>
        private HslLayoutManager m_LayoutManager = null;
        /// <summary>
        /// Created lazily by CreateThumbnailView and then reused. Its View element, not the object
        /// itself, is the child placed in ThumbnailViewPane.
        /// </summary>
        private HslThumbnailView m_ThumbnailView = null;
        /// <summary>
        /// Shares ThumbnailViewPane with the thumbnail view, and only one of the two is the pane's
        /// child at a time. SetSideRegion picks the thumbnail when IsOutlineIcon is true and the
        /// outline otherwise.
        /// </summary>
        private HslScrollView m_OutlineView = null;
        /// <summary>
        /// Hosted in NoteViewPane and created once by InitLayout. Its visible share of the right
        /// pane is controlled by NoteViewSplitterState, where Maximized means the editor row takes
        /// the full height and the notes row gets none.
        /// </summary>
        private HslScrollView m_NotesViewHost = null;
        /// <summary>
        /// Lives in SnapperPane, which is visible only while the side column is minimized. Its
        /// Restore event brings the side region back through RestoreThumbnailView.
        /// </summary>
        private HslLayoutExpandButton m_SnapButton = null;
        /// <summary>
        /// Holds the editor views keyed by the ViewID each HslScrollView reports.
        /// CreateEditorViewHost adds the entries: one for EditorViewMain in InitLayout, then one
        /// each for panes 2 to 4 in InitSplitView. The split-screen methods count positions while
        /// enumerating Values and treat that count as the pane index, in the order the views were
        /// added (Main, Pane2, Pane3, Pane4).
        /// </summary>
        private Dictionary<int, HslScrollView> m_EditorView = new Dictionary<int, HslScrollView>();
        #endregion

        #region public variable

        /// <summary>
        /// Looked up again on every access by asking the frame proxy for its active editor view ID
        /// and finding it in m_EditorView. The result is null when there is no current document, or
        /// when the ID does not belong to one of this layout's editors, for example before
        /// InitLayout has created the main editor. Callers that read it several times make several
        /// proxy calls.
        /// </summary>
        public HslScrollView ActiveEditorView 
        {
            get
            {
                if (m_EditorView != null && HslApp.Instance.Current != null)
                {
                    int nCurrent = HslApp.Instance.Current.FrameProxy.GetActiveEditorViewID();
                    if (m_EditorView.ContainsKey(nCurrent))
                        return m_EditorView[nCurrent];
                }

                return null;
            }
        }
        public HslThumbnailView ThumbnailView { get { return m_ThumbnailView; } }
        public HslScrollView OutlineView { get { return m_OutlineView; } }
        public HslScrollView NotesViewHost { get { return m_NotesViewHost; } }
        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Creates no child views; InitLayout must run before the editor, thumbnail or notes views
        /// exist. RegisterEvent reads HslApp.Instance.Current.FrameWindow, so a current app context
        /// must already exist when the layout is constructed.
        /// </summary>
        public HslNormalLayout(HslLayoutManager layoutManager)
        {
            InitializeComponent();

            m_LayoutManager = layoutManager;
            m_SnapButton = new HslLayoutExpandButton();
            // Pins the expand button to the top edge of the SnapperPane canvas.
            Canvas.SetTop(m_SnapButton, 0.0);
            SnapperPane.Children.Add(m_SnapButton);

            RegisterEvent();
        }

        /// <summary>
        /// Runs the managed cleanup in Dispose(bool). There is no finalizer, and the disposed flag
        /// makes repeated calls do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        bool disposed = false;
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are detached first, while the panes still contain their views.
                // UnregisterSplitViewEvent walks each pane's children to remove the per-view
                // handlers, so clearing the panes earlier would leave those subscriptions on the
                // editor views.
                UnregisterEvent();

                m_LayoutManager = null;
                // Every pane is emptied before its views are disposed, so the disposed objects are
                // no longer in the visual tree.
                EditorViewMain.Children.Clear();
                EditorViewPane2.Children.Clear();
                EditorViewPane3.Children.Clear();
                EditorViewPane4.Children.Clear();
                EditorViewPane.Children.Clear();
                ThumbnailViewPane.Children.Clear();
                NoteViewPane.Children.Clear();

                if (m_SnapButton != null)
                {
                    m_SnapButton.Dispose();
                    m_SnapButton = null;
                }

                if (m_EditorView != null)
                {
                    // Disposes every editor view, including the collapsed split-screen panes, and
                    // then clears the dictionary so ActiveEditorView returns null afterwards.
                    foreach (HslScrollView view in m_EditorView.Values)
                    {
                        view.Dispose();
                    }
                    m_EditorView.Clear();
                }

                if (m_ThumbnailView != null)
                {
                    m_ThumbnailView.Dispose();
                    m_ThumbnailView = null;
                }

                if (m_OutlineView != null)
                {
                    m_OutlineView.Dispose();
                    m_OutlineView = null;
                }

                if (m_NotesViewHost != null)
                {
                    m_NotesViewHost.Dispose();
                    m_NotesViewHost = null;
                }
            }

            disposed = true;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// On first load, gives keyboard focus to the active editor (or the main pane's editor) and
        /// then runs the "SplitScreenNone" action through ActorManager, so the layout always starts
        /// unsplit. The action is dispatched by name, so the string must match a registered action.
        /// </summary>
        private void HslNormalLayout_Loaded(object sender, RoutedEventArgs e)
        {
            // 포커스 설정
            SetFocusEditorView();

            // 분할된 화면 해제
            HslApp.ActorManager.Run("SplitScreenNone", null);
        }

        /// <summary>
        /// Raised by the snap button while the side column is collapsed; it shows the side pane
        /// again at its stored restore ratio.
        /// </summary>
        private void SnapButton_Restore(object sender, EventArgs e)
        {
            RestoreThumbnailView();
        }
        
        private void ThumbnailViewPane_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Resizes the thumbnails live only when the "EnableRealTimeUpdate" option is on.
            // Otherwise the thumbnail view is resized later through UpdateViewSize in
            // ResizingCompleted, the thumbnail splitter's DragCompleted, RestoreThumbnailView and
            // window state changes.
            if (HslApp.ControlEngine.Framework.IsOption("EnableRealTimeUpdate") == true && m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }

        private void NoteViewPane_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skipped while the notes splitter is being dragged, so reapplying the stored ratio
            // does not fight the drag. The new ratio is stored in gridSplitterNote_DragCompleted.
            if (!GridSplitterNote.IsDragging)
            {
                if (m_NotesViewHost != null)
                    SetNoteViewProperty();
            }
        }

        #endregion

        #region IHslViewLayout Member
        /// <summary>
        /// Can be called more than once, because each pane is filled only when it is empty, so
        /// repeat calls create no duplicate views or dictionary entries. The side pane always
        /// receives the thumbnail view first, and SetSideRegion may later swap in the outline. When
        /// ActualWidth is already nonzero, ShowThumbnailView's call to SetColumnWidthRatio(false,
        /// ...) also sets ThumbnailViewSplitterState to Restored.
        /// </summary>
        public void InitLayout()
        {
            // 편집기 뷰 초기화
            if (EditorViewMain.Children.Count == 0)
                EditorViewMain.Children.Add(CreateEditorViewHost());

            // 섬네일 뷰 초기화
            if (ThumbnailViewPane.Children.Count == 0)
                ShowThumbnailView(false, false);

            // 노트 뷰 초기화
            if (NoteViewPane.Children.Count == 0)
                NoteViewPane.Children.Add(CreateNotesViewHost());
        }

        public void ResetLayout()
        {
            // The minimized state is read before anything else runs, because RestoreThumbnailView
            // and SetColumnWidthRatio overwrite ThumbnailViewSplitterState.
            bool isMinimized = m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized ? true : false;

            // 좌측 사이드 영역 초기화
            if (isMinimized == true)
                MinimizeThumbnailView();
            else
                RestoreThumbnailView();

            // Rebuilds the side column for the chosen view type. If the column was just minimized,
            // SnapperPane is visible, so SetColumnWidthRatio keeps the column at
            // SideRegionMinWidth instead of applying the stored ratio.
            SetSideRegion(false);

            // 우측 노트 영역 초기화
            SetRowHeightRatio(false);

            // 기본 분할 화면으로 초기화
            if (m_ThumbnailView != null)
                m_ThumbnailView.ResetView();

            // Goes through the named action rather than calling SplitScreenNone directly, the same
            // route used on Loaded.
            HslApp.ActorManager.Run("SplitScreenNone", null);                                // [F3390]
        }

        //[F4162] 인쇄 미리보기 전체 확대보기 일 때 X버튼 울 사용하여 창을 닫을 경우 Exception
        public bool CloseActiveObject()
        {
            // Returns false when this layout has no active editor. Otherwise the result comes from
            // the active editor view.
            if (ActiveEditorView != null)
                return ActiveEditorView.CloseActiveObject();
            return false;
        }
        

        /// <summary>
        /// Runs in this order: clear the thumbnail scroll position, apply the minimized or restored
        /// side state, rebuild the side region, focus the active editor, then set the flow
        /// direction. SetSideRegion(true) reapplies the column width from the ratio and splitter
        /// state at that moment.
        /// </summary>
        public void SetActiveLayout(bool isRTLView)
        {
            // 섬네일 스크롤바 지우기
            if (ThumbnailView != null)
                ThumbnailView.ResetScrollPos();

            // 썸네일, 편집기를 포함하는 레이아웃 설정
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                MinimizeThumbnailView();
            else
                RestoreThumbnailView();

            // 사이드 레이아웃 설정
            SetSideRegion(true);

            // 편집기 레이아웃 설정    
            if (ActiveEditorView != null)
                ActiveEditorView.SetFocus();

            SetRTLView(isRTLView);
        }

        public void UpdateLayoutFrame(bool isRTLView)
        {
            // RTL 설정 
            SetRTLView(isRTLView);
        }

        /// <summary>
        /// Reapplies the min and max limits of the current side view type (thumbnail or outline) to
        /// column 0, then recomputes the column widths from the stored splitter state.
        /// </summary>
        public void UpdateSizeLayout()
        {
            ViewLayout.ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
            ViewLayout.ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            SetThumbnailViewProperty();
        }

        /// <summary>
        /// Converts a pixel width into a ratio of FixedUnit before storing it. For example, with a
        /// width of 250, ActualWidth of 1000 and a FixedUnit of 100, the stored ratio is 25.
        /// SetColumnWidthRatio then applies the restore ratio for the current view type and marks
        /// the side state Restored. ActualWidth must be nonzero.
        /// </summary>
        public void SetThumbnailViewWidth(double width)
        {
            double fixedRatio = width / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
            m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(m_LayoutManager.NormalViewProperty.IsOutlineIcon, fixedRatio, true);
            SetColumnWidthRatio(false, false);
        }

        /// <summary>
        /// Falls back to the editor in EditorViewMain when the frame proxy reports no active editor
        /// that belongs to this layout.
        /// </summary>
        public void SetFocusEditorView()
        {
            if (ActiveEditorView != null)
                ActiveEditorView.SetFocus();
            else if (EditorViewMain != null)
            {
                HslScrollView view = EditorViewMain.Children[0] as HslScrollView;
                if (view != null)
                    view.SetFocus();
            }
        }

        public void SetFocusActiveView()
        {
            if (m_LayoutManager == null)
                return;

            if (m_LayoutManager.FrameProxy == null)
                return;

            // The proxy returns an int, which is cast to HslViewStyle. View styles other than the
            // four listed leave focus unchanged.
            HslDef.HslViewStyle viewStyle = (HslDef.HslViewStyle)m_LayoutManager.FrameProxy.GetActiveViewStyle();
            switch (viewStyle)
            {
                case HslDef.HslViewStyle.eViewStyleSlide:
                    if (ActiveEditorView != null)
                        ActiveEditorView.SetFocus();
                    break;
                case HslDef.HslViewStyle.eViewStyleThumbnail:
                    if (ThumbnailView != null)
                        ThumbnailView.SetFocus();
                    break;
                case HslDef.HslViewStyle.eViewStyleNotes:
                    if (NotesViewHost != null)
                        NotesViewHost.SetFocus();
                    break;
                case HslDef.HslViewStyle.eViewStyleOutline:
                    if (OutlineView != null)
                        OutlineView.SetFocus();
                    break;
            }
        }

        /// <summary>
        /// When saving, only the view objects are written. Loading also rebuilds the side region
        /// and reapplies the column and row sizes from the loaded state.
        /// </summary>
        public void Serialize(bool isSave)
        {
            if (isSave)
                SaveViewProperty();
            else
                LoadViewProperty();
        }

        /// <summary>
        /// Returns true when the notes area is hidden (note state Maximized) or the side column is
        /// minimized, which are the two states that RestoreLayout undoes.
        /// </summary>
        public bool IsRestoreLayout()
        {
            if (m_LayoutManager.NormalViewProperty.NoteViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized)
                return true;
            else if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
                return true;
            return false;
        }

        /// <summary>
        /// Shows both the side column and the notes area again at their stored restore ratios,
        /// setting both splitter states to Restored.
        /// </summary>
        public void RestoreLayout()
        {
            RestoreThumbnailView();
            RestoreNotesView();
        }

        /// <summary>
        /// 미디어 컨트롤러 해제
        /// </summary>
        public void DestroyMediaController()
        {
            // Only the active editor's media controller is released; the other split panes keep
            // theirs.
            if (ActiveEditorView != null)
                ActiveEditorView.DestroyMediaController();
        }

        /// <summary>
        /// Only visible views are redrawn, so collapsed split panes are skipped. The thumbnail view
        /// is not invalidated here.
        /// </summary>
        public void InvalidateView()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.InvalidateView();
            }

            if (m_OutlineView != null)
                if (m_OutlineView.Visibility == System.Windows.Visibility.Visible)
                    m_OutlineView.InvalidateView();

            if (m_NotesViewHost != null)
                if (m_NotesViewHost.Visibility == System.Windows.Visibility.Visible)
                   m_NotesViewHost.InvalidateView();
        }

        /// <summary>
        /// Every view receives the skin change, including collapsed split panes, so they already
        /// carry the new skin when they are shown. Only the visible views are redrawn now.
        /// </summary>
        public void ChangedSkin()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                {
                    view.ChangedSkin();
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.InvalidateView();
                }
            }

            if (m_OutlineView != null)
            {
                m_OutlineView.ChangedSkin();
                if (m_OutlineView.Visibility == System.Windows.Visibility.Visible)
                    m_OutlineView.InvalidateView();
            }

            if (m_NotesViewHost != null)
            {
                m_NotesViewHost.ChangedSkin();
                if (m_NotesViewHost.Visibility == System.Windows.Visibility.Visible)
                    m_NotesViewHost.InvalidateView();
            }
        }

        /// <summary>
        /// Moves focus forward through editor, notes, side view, then back to the editor. The side
        /// view is the thumbnail view when IsOutlineIcon is true and the outline otherwise. If none
        /// of these views has focus, nothing changes.
        /// </summary>
        public void SetFocusNextView()
        {
            if (ActiveEditorView == null)
                return;

            if (ActiveEditorView.IsFocused)
                NotesViewHost.SetFocus();
            else if (NotesViewHost.IsFocused)
            {
                if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                    ThumbnailView.SetFocus();
                else
                    OutlineView.SetFocus();
            }
            else
            {
                if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                {
                    if (ThumbnailView.IsFocused)
                        ActiveEditorView.SetFocus();
                }
                else
                {
                    if (OutlineView.IsFocused)
                        ActiveEditorView.SetFocus();
                }
            }
        }

        /// <summary>
        /// Moves focus in the opposite order to SetFocusNextView: editor, side view, notes, then
        /// back to the editor. It also does nothing when none of these views has focus.
        /// </summary>
        public void SetFocusPrevView()
        {
            if (ActiveEditorView == null)
                return;

            if (ActiveEditorView.IsFocused)
            {
                if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                    ThumbnailView.SetFocus();
                else
                    OutlineView.SetFocus();
            }
            else if (NotesViewHost.IsFocused)
            {
                ActiveEditorView.SetFocus();
            }
            else
            {
                if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                {
                    if (ThumbnailView.IsFocused)
                        NotesViewHost.SetFocus();
                }
                else
                {
                    if (OutlineView.IsFocused)
                        NotesViewHost.SetFocus();
                }
            }
        }

        /// <summary>
        /// Takes HslViewStyleConst integer values, which are different from the HslViewStyle enum
        /// used by SetFocusActiveView and OnMouseWheel. Unknown values return null. The editor case
        /// returns the active editor, so it is null when no editor of this layout is active.
        /// </summary>
        public object GetView(int viewStyle)
        {
            switch (viewStyle)
            {
                case HslDef.HslViewStyleConst.eViewStyleEditor:
                    return ActiveEditorView;
                case HslDef.HslViewStyleConst.eViewStyleSlideNote:
                    return NotesViewHost;
                case HslDef.HslViewStyleConst.eViewStyleSlideSorter:
                    return ThumbnailView;
                case HslDef.HslViewStyleConst.eViewStyleOutline:
                    return OutlineView;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the point (0,0) when there is no active editor. Otherwise the active editor maps
        /// the page index to a device scroll position.
        /// </summary>
        public Point GetScrollDevicePos(int pageIndex)
        {
            if (ActiveEditorView == null)
                return new Point();

            return ActiveEditorView.GetScrollDevicePos(pageIndex);
        }

        /// <summary>
        /// Idle processing is forwarded only to the thumbnail view.
        /// </summary>
        public void OnIdle()
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.OnIdle();
        }

        /// <summary>
        /// 크기 변경 => 이동 or 크기조절
        /// </summary>
        /// <returns> 크기 변경 여부 </returns>
        public bool OnEnterSizeMove()
        {
            // Always returns true, whether or not an editor or the notes view exists.
            if (ActiveEditorView != null)
                ActiveEditorView.OnEnterSizeMove();
            if (m_NotesViewHost != null)
                m_NotesViewHost.OnEnterSizeMove();
            return true;
        }

        /// <summary>
        /// Redirects a raw wheel message to the native view under the pointer when that view is not
        /// the one for the active view style. On a match it resends the message to that view's
        /// window handle with SendMessage and sets handled to true, so the caller stops its own
        /// processing.
        /// </summary>
        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (m_LayoutManager == null)
                return;
            
            if (m_LayoutManager.FrameProxy == null)
            return;

            // The pointer position is packed in lParam as two 16-bit values, x in the low word and
            // y in the high word. Casting each word to short keeps negative coordinates. For
            // example, a low word of 0x0064 and a high word of 0xFFF6 give x = 100 and y = -10.
            Point ptDevice = new Point((short)(lParam.ToInt64() & 0xFFFF), (short)((lParam.ToInt64() >> 16) & 0xFFFF));
            int nViewStyle = m_LayoutManager.FrameProxy.GetActiveViewStyle();

            switch (nViewStyle)
            {
                case (int)HslDef.HslViewStyle.eViewStyleSlide:
                    // In slide view, wheel input is sent to the notes view only while the status
                    // bar's slide-note menu flag is set and the pointer is over the notes host.
                    if (HslApp.Instance.Current != null && HslApp.Instance.Current.StatusBarState.IsStatusBarSlideNoteMenu)
                    {
                        HslScrollView view = GetView(HslDef.HslViewStyleConst.eViewStyleSlideNote) as HslScrollView;
                        if (view != null && view.ViewHost.ViewProxy.IsMouseOver(ptDevice))
                        {
                            handled = true;
                            NativeMethods.SendMessage(view.ViewHost.Handle, msg, wParam, lParam);
                            return;
                        }
                    }
                    break;

                case (int)HslDef.HslViewStyle.eViewStyleThumbnail:
                    {
                        HslThumbnailView thumbnailView = GetView(HslDef.HslViewStyleConst.eViewStyleSlideSorter) as HslThumbnailView;
                        // In thumbnail view, redirection happens only when the pointer is not over
                        // the thumbnail element. The editor is tried first, and then the notes
                        // view if the slide-note flag is set.
                        if (thumbnailView != null && !thumbnailView.View.IsMouseOver)
                        {
                            HslScrollView editorView = GetView(HslDef.HslViewStyleConst.eViewStyleEditor) as HslScrollView;
                            if (editorView != null && editorView.ViewHost.ViewProxy.IsMouseOver(ptDevice))
                            {
                                handled = true;
                                NativeMethods.SendMessage(editorView.ViewHost.Handle, msg, wParam, lParam);
                                return;
                            }

                            if (HslApp.Instance.Current != null && HslApp.Instance.Current.StatusBarState.IsStatusBarSlideNoteMenu)
                            {
                                HslScrollView noteView = GetView(HslDef.HslViewStyleConst.eViewStyleSlideNote) as HslScrollView;
                                if (noteView != null && noteView.ViewHost.ViewProxy.IsMouseOver(ptDevice))
                                {
                                    handled = true;
                                    NativeMethods.SendMessage(noteView.ViewHost.Handle, msg, wParam, lParam);
                                    return;
                                }
                            }
                        }
                    }
                    break;

                case (int)HslDef.HslViewStyle.eViewStyleNotes:
                    // In notes view, the wheel is forwarded to the editor when it is under the
                    // pointer. The break ends the method, so no return is needed here.
                    if (HslApp.Instance.Current != null && HslApp.Instance.Current.StatusBarState.IsStatusBarSlideNoteMenu)
                    {
                        HslScrollView editorView = GetView(HslDef.HslViewStyleConst.eViewStyleEditor) as HslScrollView;
                        if (editorView != null && editorView.ViewHost.ViewProxy.IsMouseOver(ptDevice))
                        {
                            handled = true;
                            NativeMethods.SendMessage(editorView.ViewHost.Handle, msg, wParam, lParam);                            
                        }
                    }                        
                    break;
            }
        }


        /// <summary>
        /// Starts a resize for the visible editors and the notes view. The workspace edge drag and
        /// the splitter deltas both call this together with OnEnterSizeMove.
        /// </summary>
        public void ResizingStarted()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingStarted();
            }

            if (m_NotesViewHost != null)
                m_NotesViewHost.ResizingStarted();
        }

        /// <summary>
        /// Ends a resize for the visible editors and the notes view, and also refreshes the
        /// thumbnail sizes, which ResizingStarted and ResizingDelta leave alone.
        /// </summary>
        public void ResizingCompleted()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingCompleted();
            }

            if (m_NotesViewHost != null)
                m_NotesViewHost.ResizingCompleted();

            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }

        public void ResizingDelta()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingDelta();
            }

            if (m_NotesViewHost != null)
                m_NotesViewHost.ResizingDelta();
        }

        /// <summary>
        /// 슬라이드 노트 보기 토글 처리
        /// </summary>
        public void ToggleShowHideNoteTextView()
        {
            // Decides from NoteViewSplitterState: if the notes area is shown it is hidden (state
            // Maximized); otherwise it is restored at the stored horizontal ratio.
            if (IsShowSlideNoteTextView())
                HideNotesView();
            else
                RestoreNotesView();
        }

        /// <summary>
        /// 슬라이드 노트 보기 여부
        /// </summary>
        /// <returns> 현재 슬라이드 노드 보기 여부 </returns>
        public bool IsShowSlideNoteTextView()
        {
            // The notes count as shown in every state except Maximized. Maximized gives the editor
            // row the full height, so a Minimized note state also counts as shown.
            if (m_LayoutManager.NormalViewProperty.NoteViewSplitterState != HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Notifies only the visible editors and the notes view.
        /// </summary>
        public void NotifyStartDrag()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.NotifyStartDrag();
            }

            if (m_NotesViewHost != null)
                m_NotesViewHost.NotifyStartDrag();
        }

        /// <summary>
        /// Notifies every editor, whether it is visible or not, and the notes view.
        /// </summary>
        public void NotifyEndDrag()
        {
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    view.NotifyEndDrag();
            }

            if (m_NotesViewHost != null)
                m_NotesViewHost.NotifyEndDrag();
        }
        
        /// <summary>
        /// 세로 썸네일 뷰 크기 설정
        /// </summary>        
        public void SetThumbnailSize(Size size)
        {
            // Widths of zero or less are ignored. Column 0 gets the given pixel width and column 2
            // gets the rest as a star value. For example, with ActualWidth 1000, a width of 250
            // and a 5-pixel splitter, column 2 becomes 745*. The ratio is stored only when that
            // remainder is positive; otherwise column 0 is still resized but nothing is stored.
            if (size.Width > 0)
            {
                ViewLayout.ColumnDefinitions[0].Width = new GridLength(size.Width);
                if (ActualWidth - ViewLayout.ColumnDefinitions[0].Width.Value - GridSplitterThumbnail.ActualWidth > 0)
                {
                    ViewLayout.ColumnDefinitions[2].Width = new GridLength(ActualWidth - ViewLayout.ColumnDefinitions[0].Width.Value - GridSplitterThumbnail.ActualWidth, GridUnitType.Star);
                    double fixedRatio = ViewLayout.ColumnDefinitions[0].Width.Value / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                    m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(m_LayoutManager.NormalViewProperty.IsOutlineIcon, fixedRatio, true);
                }
            }
        }

        public void SetThumbnailMaxMinSize(double max, double min)
        {
            // First updates the stored limits from the layout's current size and the given max and
            // min. While the side column is minimized (SnapperPane visible), column 0 stays pinned
            // to SideRegionMinWidth for both limits, and the new limits take effect only after it
            // is restored.
            m_LayoutManager.NormalViewProperty.UpdateThumbnailViewMaxMin(new Size(ActualWidth, ActualHeight), max, min);

            if (SnapperPane.Visibility != System.Windows.Visibility.Visible)
            {
                ViewLayout.ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
                ViewLayout.ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            }
            else
            {
                ViewLayout.ColumnDefinitions[0].MaxWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
                ViewLayout.ColumnDefinitions[0].MinWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
            }
        }
        #endregion

        /// <summary>
        /// RegisterEvent and UnregisterEvent hook its EdgeDragStart and EdgeDragEnd events only if
        /// the field is non-null when they run.
        /// </summary>
        public WorkspaceManager m_WorkspaceManager;

        #region private function
        /// <summary>
        /// Creates the editors for panes 2 to 4 the first time any split is requested. Each
        /// CreateEditorViewHost call adds a dictionary entry, and the empty-pane checks keep the
        /// total at four editors.
        /// </summary>
        private void InitSplitView()
        {
            // 편집기 뷰 초기화
            if (EditorViewPane2.Children.Count == 0)
                EditorViewPane2.Children.Add(CreateEditorViewHost());
            if (EditorViewPane3.Children.Count == 0)
                EditorViewPane3.Children.Add(CreateEditorViewHost());
            if (EditorViewPane4.Children.Count == 0)
                EditorViewPane4.Children.Add(CreateEditorViewHost());
        }

        /// <summary>
        /// Needs HslApp.Instance.Current to be non-null, because the frame window's StateChanged
        /// event is read from it.
        /// </summary>
        private void RegisterEvent()
        {
            this.Loaded += HslNormalLayout_Loaded;
            this.SizeChanged += HslNormalLayout_SizeChanged;

            if (m_SnapButton != null)
                m_SnapButton.Restore += new HslLayoutExpandButton.ExpandButtonClick(SnapButton_Restore);

            if (ThumbnailViewPane != null)
                ThumbnailViewPane.SizeChanged += new SizeChangedEventHandler(ThumbnailViewPane_SizeChanged);

            if (EditorViewMain != null)
            {
                EditorViewMain.MouseEnter += EditorViewPane_MouseEnter;
                EditorViewMain.MouseLeave += EditorViewPane_MouseLeave;
            }
            if (EditorViewPane2 != null)
            {
                EditorViewPane2.MouseEnter += EditorViewPane_MouseEnter;
                EditorViewPane2.MouseLeave += EditorViewPane_MouseLeave;
            }
            if (EditorViewPane3 != null)
            {
                EditorViewPane3.MouseEnter += EditorViewPane_MouseEnter;
                EditorViewPane3.MouseLeave += EditorViewPane_MouseLeave;
            }
            if (EditorViewPane4 != null)
            {
                EditorViewPane4.MouseEnter += EditorViewPane_MouseEnter;
                EditorViewPane4.MouseLeave += EditorViewPane_MouseLeave;
            }

            if (m_WorkspaceManager != null)
            {
                m_WorkspaceManager.EdgeDragStart += workspaceManager_EdgeDragStart;
                m_WorkspaceManager.EdgeDragEnd += workspaceManager_EdgeDragEnd;
            }

            if (HslApp.Instance.Current.FrameWindow != null)
                HslApp.Instance.Current.FrameWindow.StateChanged += new EventHandler(FrameWindow_StateChanged);
        }

        private void UnregisterEvent()
        {
            this.Loaded -= HslNormalLayout_Loaded;
            this.SizeChanged -= HslNormalLayout_SizeChanged;

            if (m_SnapButton != null)
                m_SnapButton.Restore -= new HslLayoutExpandButton.ExpandButtonClick(SnapButton_Restore);

            if (ThumbnailViewPane != null)
                ThumbnailViewPane.SizeChanged -= new SizeChangedEventHandler(ThumbnailViewPane_SizeChanged);

            if (m_WorkspaceManager != null)
            {
                m_WorkspaceManager.EdgeDragStart -= workspaceManager_EdgeDragStart;
                m_WorkspaceManager.EdgeDragEnd -= workspaceManager_EdgeDragEnd;
            }

            if (EditorViewMain != null)
                UnregisterSplitViewEvent(ref EditorViewMain);
            if (EditorViewPane2 != null)
                UnregisterSplitViewEvent(ref EditorViewPane2);
            if (EditorViewPane3 != null)
                UnregisterSplitViewEvent(ref EditorViewPane3);
            if (EditorViewPane4 != null)
                UnregisterSplitViewEvent(ref EditorViewPane4);

            if (HslApp.Instance.Current.FrameWindow != null)
                HslApp.Instance.Current.FrameWindow.StateChanged -= FrameWindow_StateChanged;
        }

        /// <summary>
        /// Removes the pane's mouse handlers and the three handlers that CreateEditorViewHost
        /// attached to each scroll view in the pane.
        /// </summary>
        private void UnregisterSplitViewEvent(ref Grid viewPane)
        {
            viewPane.MouseEnter -= EditorViewPane_MouseEnter;
            viewPane.MouseLeave -= EditorViewPane_MouseLeave;

            if (viewPane != null)
            {
                for (int i= 0; i < viewPane.Children.Count; i++)
                {
                    HslScrollView scrollView = viewPane.Children[i] as HslScrollView;
                    if (scrollView != null)
                    {
                        // Removing a newly constructed delegate works because delegate equality
                        // compares the target object and the method, not the delegate instance.
                        scrollView.ScrollViewMouseHover -= new HslScrollView.MouseHoverEventHandler(ScrollView_MouseHover);
                        scrollView.ScrollViewMouseLeave -= new HslScrollView.MouseHoverEventHandler(ScrollView_MouseLeave);
                        scrollView.NativeViewSetFocus -= new HslScrollView.NativeViewChangedFocusHandler(NativeView_SetFocus);
                    }
                }
            }
        }

        /// <summary>
        /// A new editor starts collapsed, and the split-screen methods decide which editors are
        /// shown. It uses EditorViewPane's margin, and its hover and focus events feed the border
        /// and split logic below. Dictionary.Add throws ArgumentException if a ViewID is already
        /// present.
        /// </summary>
        private FrameworkElement CreateEditorViewHost()
        {
            HslScrollView view = new HslScrollView(m_LayoutManager.FrameProxy, (int)HslDef.HslViewStyle.eViewStyleSlide, System.Windows.Visibility.Collapsed, System.Windows.Visibility.Collapsed, EditorViewPane.Margin, true);
            view.Visibility = System.Windows.Visibility.Collapsed;
            view.ScrollViewMouseHover += new HslScrollView.MouseHoverEventHandler(ScrollView_MouseHover);
            view.ScrollViewMouseLeave += new HslScrollView.MouseHoverEventHandler(ScrollView_MouseLeave);
            view.NativeViewSetFocus += new HslScrollView.NativeViewChangedFocusHandler(NativeView_SetFocus);

            m_EditorView.Add(view.ViewID, view);
            return m_EditorView[view.ViewID];
        }

        /// <summary>
        /// Reuses the existing thumbnail view when there is one. This layout is passed as the
        /// IHslThumbnailViewSite.
        /// </summary>
        private FrameworkElement CreateThumbnailView()
        {
            if (m_ThumbnailView == null)
                m_ThumbnailView = new HslThumbnailView(m_LayoutManager.FrameProxy, (int)HslDef.HslViewStyle.eViewStyleThumbnail, HslApp.Instance.IsViewer, this);

            return m_ThumbnailView.View;
        }

        /// <summary>
        /// Creates the outline view once, using ThumbnailViewPane's margin because it takes the
        /// same slot as the thumbnail view.
        /// </summary>
        private FrameworkElement CreateOutlineViewHost()
        {
            if (m_OutlineView == null)
                m_OutlineView = new HslScrollView(m_LayoutManager.FrameProxy, (int)HslDef.HslViewStyle.eViewStyleOutline, System.Windows.Visibility.Collapsed, System.Windows.Visibility.Collapsed, ThumbnailViewPane.Margin, false);
            return m_OutlineView;
        }

        /// <summary>
        /// Creates the notes host once. The notes view is built with Visible as its first
        /// visibility argument, while the editor and outline views pass Collapsed.
        /// </summary>
        private FrameworkElement CreateNotesViewHost()
        {
            if (m_NotesViewHost == null)
                m_NotesViewHost = new HslScrollView(m_LayoutManager.FrameProxy, (int)HslDef.HslViewStyle.eViewStyleNotes, System.Windows.Visibility.Visible, System.Windows.Visibility.Collapsed, NoteViewPane.Margin, false);
            return m_NotesViewHost;
        }

        /// <summary>
        /// Saves only the active editor's state, while LoadViewProperty loads every editor. The
        /// side and notes views are saved only if they have been created.
        /// </summary>
        private void SaveViewProperty()
        {
            if (ActiveEditorView != null)
                ActiveEditorView.Serialize(true);
            if (m_ThumbnailView != null)
                m_ThumbnailView.Serialize(true);
            if (m_OutlineView != null)
                m_OutlineView.Serialize(true);
            if (m_NotesViewHost != null)
                m_NotesViewHost.Serialize(true);
        }

        private void LoadViewProperty()
        {
            // The side region is rebuilt before the views load, so the view matching IsOutlineIcon
            // is already in ThumbnailViewPane. After loading, the column and row sizes are
            // reapplied from the stored state.
            SetSideRegion(false);
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    view.Serialize(false);
            }
            if (m_ThumbnailView != null)
                m_ThumbnailView.Serialize(false);
            if (m_OutlineView != null)
                m_OutlineView.Serialize(false);
            if (m_NotesViewHost != null)
                m_NotesViewHost.Serialize(false);

            SetThumbnailViewProperty();
            SetNoteViewProperty();
        }

        private void SetSideRegion(bool isAnimation)
        {
            // The side view is shown minimized only when the stored state is Minimized. Restored
            // and Maximized both go through the ratio path in SetColumnWidthRatio.
            bool isMinimized = m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized ? true : false;
            if (m_LayoutManager.NormalViewProperty.IsOutlineIcon == true)
                ShowThumbnailView(isMinimized, isAnimation);
            else
                ShowOutlineView(isMinimized, isAnimation);
        }

        private void SetNotesRegion(bool isAnimation)
        {
            // SetRowHeightRatio writes the note state back as either Maximized or Restored, so a
            // stored Minimized note state becomes Restored once this runs.
            bool isMaximized = m_LayoutManager.NormalViewProperty.NoteViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized ? true : false;
            SetRowHeightRatio(isMaximized);
        }

        /// <summary>
        /// Recomputes the editor area's rows and then its columns from EditorViewHorizSplitterState
        /// and EditorViewVertSplitterState.
        /// </summary>
        private void SetEditorViewRegion(bool isAnimation)
        {
            SetEditorViewHorizRegion();
            SetEditorViewVertRegion();
        }

        private void SetEditorViewHorizRegion()
        {
            SetEditorViewHorizRatio();
        }

        private void SetEditorViewVertRegion()
        {
            SetEditorViewVertRatio();
        }

        private void ShowOutlineView(bool isMinimized, bool isAnimation)
        {
            // Before the pane swap, the snap button is switched to its outline form.
            if (m_SnapButton != null)
                m_SnapButton.SetOutline(true);

            if (ThumbnailViewPane.Children.Count == 0)
            {
                ThumbnailViewPane.Children.Add(CreateOutlineViewHost());
            }
            else if (ThumbnailViewPane.Children[0] != m_OutlineView)
            {
                ThumbnailViewPane.Children.Clear();
                ThumbnailViewPane.Children.Add(CreateOutlineViewHost());
            }

            // While minimized, column 0 keeps its SideRegionMinWidth limits from
            // MinimizeThumbnailView; otherwise the outline's own limits apply.
            if (SnapperPane.Visibility != System.Windows.Visibility.Visible)
            {
                ViewLayout.ColumnDefinitions[0].MaxWidth = GetVerticalMaxWidth();
                ViewLayout.ColumnDefinitions[0].MinWidth = GetVerticalMinWidth();
            }

            SetColumnWidthRatio(isMinimized, isAnimation);
        }

        private void ShowThumbnailView(bool isMinimized, bool isAnimation)
        {
            if (m_SnapButton != null)
                m_SnapButton.SetOutline(false);

            if (ThumbnailViewPane.Children.Count == 0)
            {
                ThumbnailViewPane.Children.Add(CreateThumbnailView());
            }
            else if (ThumbnailViewPane.Children[0] != m_ThumbnailView.View)
            {
                ThumbnailViewPane.Children.Clear();
                ThumbnailViewPane.Children.Add(CreateThumbnailView());
            }
            // The thumbnail column may range from the thumbnail width at zoom 0.1 up to the width
            // at zoom 1.5. SetThumbnailMaxMinSize stores these limits and applies them unless the
            // column is minimized.
            SetThumbnailMaxMinSize(m_ThumbnailView.GetZoomSize(1.5f).Width, m_ThumbnailView.GetZoomSize(0.1f).Width);
            SetColumnWidthRatio(isMinimized, isAnimation);
        }

        /// <summary>
        /// Does nothing before the first layout pass (ActualWidth 0); the layout's SizeChanged
        /// handler calls it again once a size exists. Restored gives ActualWidth × ratio /
        /// FixedUnit, capped at the maximum. For example, 1200 × 15 / 100 = 180 pixels, reduced to
        /// 160 if the maximum is 160. Maximized uses the maximum width directly.
        /// </summary>
        private void SetThumbnailViewProperty()
        {
            if (ActualWidth == 0.0)
                return;

            switch (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    ViewLayout.ColumnDefinitions[0].Width = new GridLength(GetVerticalMinWidth(), GridUnitType.Star);
                    // The star width set just above is replaced by MinimizeThumbnailView, which
                    // gives the column a fixed SideRegionMinWidth.
                    MinimizeThumbnailView();
                    break;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    ViewLayout.ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                    break;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterRestored:
                    ViewLayout.ColumnDefinitions[0].Width = new GridLength(ActualWidth * GetRestoreVerticalRatio() / m_LayoutManager.NormalViewProperty.FixedUnit);
                    if (ViewLayout.ColumnDefinitions[0].Width.Value > GetVerticalMaxWidth())
                    {
                        ViewLayout.ColumnDefinitions[0].Width = new GridLength(GetVerticalMaxWidth());
                    }
                    break;
            }

            // The remainder goes to column 2 as a star value, floored at zero when column 0 plus
            // the splitter is wider than the layout.
            double restWidth = ActualWidth - ViewLayout.ColumnDefinitions[0].Width.Value - GridSplitterThumbnail.ActualWidth;
            if (restWidth < 0) restWidth = 0;
            ViewLayout.ColumnDefinitions[2].Width = new GridLength(restWidth, GridUnitType.Star);            
        }
        
        /// <summary>
        /// The limits on row 0 come from the layout's full ActualHeight, but the Restored height
        /// uses RightViewPane.ActualHeight. For example, with RightViewPane at 700, a ratio of 80
        /// and a FixedUnit of 100, row 0 is 560 and the notes row gets 140*. Maximized sets row 0
        /// to the layout height, leaving the notes row zero.
        /// </summary>
        private void SetNoteViewProperty()
        {
            RightViewPane.RowDefinitions[0].MinHeight = GetHorizontalMinHeight();
            RightViewPane.RowDefinitions[0].MaxHeight = GetHorizontalMaxHeight();

            switch (m_LayoutManager.NormalViewProperty.NoteViewSplitterState)
            {
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized:
                    RightViewPane.RowDefinitions[0].Height = new GridLength(GetHorizontalMinHeight());

                    break;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized:
                    RightViewPane.RowDefinitions[0].Height = new GridLength(ActualHeight);
                    break;
                case HslNormalViewProperty.HslSplitterBarState.eSplitterRestored:                    
                    RightViewPane.RowDefinitions[0].Height = new GridLength(RightViewPane.ActualHeight * GetRestoreHorizontalRatio() / m_LayoutManager.NormalViewProperty.FixedUnit);
                    break;
            }

            // When row 0 is set taller than RightViewPane, the difference is clamped at 0.
            double restHeight = RightViewPane.ActualHeight - RightViewPane.RowDefinitions[0].Height.Value;
            if (restHeight < 0) restHeight = 0;
            RightViewPane.RowDefinitions[2].Height = new GridLength(restHeight, GridUnitType.Star);
        }

        private double GetVerticalMaxWidth()
        {
            if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                return m_LayoutManager.NormalViewProperty.ThumbnailViewMax;
            return m_LayoutManager.NormalViewProperty.OutlineViewMax;
        }

        private double GetVerticalMinWidth()
        {
            if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                return m_LayoutManager.NormalViewProperty.ThumbnailViewMin;
            return m_LayoutManager.NormalViewProperty.OutlineViewMin;
        }

        private double GetHorizontalMaxHeight()
        {
            // Computed as ActualHeight × NoteTextViewMaxRatio / FixedUnit minus the notes splitter
            // height, floored at zero. For example, 800 × 90 / 100 − 5 = 715.
            double restHeight = ActualHeight * m_LayoutManager.NormalViewProperty.NoteTextViewMaxRatio / m_LayoutManager.NormalViewProperty.FixedUnit - GridSplitterNote.ActualHeight;
            if (restHeight < 0) restHeight = 0;
            return restHeight;
        }

        private double GetHorizontalMinHeight()
        {
            // Unlike the maximum, the splitter height is not subtracted here and there is no
            // floor.
            return ActualHeight * m_LayoutManager.NormalViewProperty.NoteTextViewMinRatio / m_LayoutManager.NormalViewProperty.FixedUnit;
        }

        /// <summary>
        /// Thumbnail and outline keep separate restore ratios, chosen by IsOutlineIcon as in the
        /// min and max getters above.
        /// </summary>
        private double GetRestoreVerticalRatio()
        {
            if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                return m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
            return m_LayoutManager.NormalViewProperty.RestoreVerticalOutlineRatio;
        }

        private double GetRestoreHorizontalRatio()
        {
            return m_LayoutManager.NormalViewProperty.RestoreHorizontalRatio;
        }

        /// <summary>
        /// Chooses a ratio of FixedUnit for column 0. When minimized, the view type's minimum width
        /// is converted to a ratio. For example, 120 / 1000 × 100 = 12, which maps back to 120
        /// pixels. Otherwise it uses the stored restore ratio. A zero ratio returns without
        /// changing the columns or the state. The final lines record the state, so this method is
        /// where the side state becomes Minimized or Restored.
        /// </summary>
        private void SetColumnWidthRatio(bool isMinimized, bool isAnimation)
        {
            if (ActualWidth == 0.0)
                return;

            double fixedRatio = 1.0;
            if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
            {
                if (isMinimized)
                    fixedRatio = m_LayoutManager.NormalViewProperty.ThumbnailViewMin / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                else
                    fixedRatio = m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
            }
            else
            {
                if (isMinimized)
                    fixedRatio = m_LayoutManager.NormalViewProperty.OutlineViewMin / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                else
                    fixedRatio = m_LayoutManager.NormalViewProperty.RestoreVerticalOutlineRatio;
            }
            if (fixedRatio == 0.0)
                return;

            isAnimation = false;
            if (isAnimation)
            {
                HslGridLengthAnimation animation = new HslGridLengthAnimation();
                animation.From = ColumnDefinitions[0].Width;
                animation.To = new GridLength(ActualWidth * fixedRatio / m_LayoutManager.NormalViewProperty.FixedUnit);
                animation.Duration = TimeSpan.FromSeconds(1);
                animation.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
                animation.Completed += new EventHandler(animation_Complate);
                ColumnDefinitions[0].BeginAnimation(ColumnDefinition.WidthProperty, animation);
            }
            else
            {
                // While SnapperPane is visible, the column always gets SideRegionMinWidth,
                // whatever the ratio.
                if (SnapperPane.Visibility != System.Windows.Visibility.Visible)
                    ViewLayout.ColumnDefinitions[0].Width = new GridLength(ActualWidth * fixedRatio / m_LayoutManager.NormalViewProperty.FixedUnit);
                else
                    ViewLayout.ColumnDefinitions[0].Width = new GridLength(m_LayoutManager.NormalViewProperty.SideRegionMinWidth);
            }
            ViewLayout.ColumnDefinitions[2].Width = new GridLength(ActualWidth, GridUnitType.Star);

            if (isMinimized)
                m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            else
                m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
        }

        /// <summary>
        /// Does nothing while the layout has no height. Maximized gives row 0 the full height, so
        /// the notes row remainder is clamped to zero and the notes are hidden. Otherwise row 0 is
        /// ActualHeight × RestoreHorizontalRatio / FixedUnit. The method also writes the note
        /// state, leaving it either Maximized or Restored.
        /// </summary>
        private void SetRowHeightRatio(bool isMaximized)
        {
            if (ActualHeight == 0.0)
                return;

            if (isMaximized)
            {
                RightViewPane.RowDefinitions[0].Height = new GridLength(ActualHeight);
            }
            else
            {
                double fixedRatio = m_LayoutManager.NormalViewProperty.RestoreHorizontalRatio;
                RightViewPane.RowDefinitions[0].Height = new GridLength(ActualHeight * fixedRatio / m_LayoutManager.NormalViewProperty.FixedUnit);
            }
            double restHeight = ActualHeight - RightViewPane.RowDefinitions[0].Height.Value - GridSplitterNote.ActualHeight;
            if (restHeight < 0) restHeight = 0;
            RightViewPane.RowDefinitions[2].Height = new GridLength(restHeight, GridUnitType.Star);
            if (isMaximized) m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
            else m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
        }

        /// <summary>
        /// The horizontal editor state picks the rows of EditorViewPane: Maximized keeps only the
        /// top row, Minimized only the bottom row, and Restored splits the height evenly. Because
        /// both rows use star sizes, only their proportion matters. For example, a height of 600
        /// gives 300* and 300*, which is a 1:1 split.
        /// </summary>
        private void SetEditorViewHorizRatio()
        { 
            if (ActualHeight <= 0.0)
                return;

            if (m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized)
            {
                EditorViewPane.RowDefinitions[0].Height = new GridLength(ActualHeight, GridUnitType.Star);
                EditorViewPane.RowDefinitions[2].Height = new GridLength(0.0, GridUnitType.Star);
            }
            else if (m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                EditorViewPane.RowDefinitions[0].Height = new GridLength(0.0, GridUnitType.Star);
                EditorViewPane.RowDefinitions[2].Height = new GridLength(ActualHeight, GridUnitType.Star);
            }
            else
            { 
                double sizeValue = ActualHeight / 2;
                EditorViewPane.RowDefinitions[0].Height = new GridLength(sizeValue, GridUnitType.Star);
                EditorViewPane.RowDefinitions[2].Height = new GridLength(sizeValue, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Works the same way as SetEditorViewHorizRatio for the columns: Maximized keeps the left
        /// column, Minimized the right column, and Restored splits the width evenly.
        /// </summary>
        private void SetEditorViewVertRatio()
        {
            if (ActualWidth == 0.0)
                return;

            if (m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized)
            {
                EditorViewPane.ColumnDefinitions[0].Width = new GridLength(ActualWidth, GridUnitType.Star);
                EditorViewPane.ColumnDefinitions[2].Width = new GridLength(0.0, GridUnitType.Star);
            }
            else if (m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                EditorViewPane.ColumnDefinitions[0].Width = new GridLength(0.0, GridUnitType.Star);
                EditorViewPane.ColumnDefinitions[2].Width = new GridLength(ActualWidth, GridUnitType.Star);
            }
            else
            {
                double sizeValue = ActualWidth / 2;
                EditorViewPane.ColumnDefinitions[0].Width = new GridLength(sizeValue, GridUnitType.Star);
                EditorViewPane.ColumnDefinitions[2].Width = new GridLength(sizeValue, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Hides the side view, shows the snap button and sets column 0's minimum, maximum and
        /// width all to SideRegionMinWidth, so the column is pinned until it is restored. The
        /// editor column gets all the remaining width.
        /// </summary>
        private void MinimizeThumbnailView()
        {
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
            ThumbnailViewPane.Visibility = System.Windows.Visibility.Collapsed;
            SnapperPane.Visibility = System.Windows.Visibility.Visible;
            ViewLayout.ColumnDefinitions[0].MaxWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
            ViewLayout.ColumnDefinitions[0].MinWidth = m_LayoutManager.NormalViewProperty.SideRegionMinWidth;

            ViewLayout.ColumnDefinitions[0].Width = new GridLength(m_LayoutManager.NormalViewProperty.SideRegionMinWidth);
            ViewLayout.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
        }

        private void RestoreThumbnailView()
        {
            // The pane is shown and SnapperPane collapsed before SetSideRegion runs, and the state
            // is set to Restored. SetSideRegion reads that state, and SetColumnWidthRatio would
            // pin the column to SideRegionMinWidth while SnapperPane was still visible. The Show
            // methods then reset column 0's limits, because SnapperPane is no longer visible.
            ThumbnailViewPane.Visibility = System.Windows.Visibility.Visible;
            SnapperPane.Visibility = System.Windows.Visibility.Collapsed;
            m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;

            SetSideRegion(true);

            // 섬네일 뷰 목록 UI 갱신
            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();//신규슬라이드를 추가해도 화면이 갱신되지 않는 문제가 발생
        }

        private void RestoreNotesView()
        {
            // The state is set first because SetNotesRegion derives the row heights from it.
            m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;

            SetNotesRegion(true);
        }

        private void HideNotesView()
        {
            // Maximized gives the editor row the full height, so setting it hides the notes area.
            m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;

            SetNotesRegion(true);
        }

        private void SetRTLView(bool isRTLView)
        {
            // Changing FlowDirection on the layout grid mirrors all of its columns, so in
            // right-to-left mode the side column appears on the right.
            if (isRTLView)
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            else
                FlowDirection = System.Windows.FlowDirection.LeftToRight;
        }
        #endregion

        #region Splitter Function
        /// <summary>
        /// Shows only the active editor and collapses the others. The editor's position in the
        /// dictionary (0 to 3) then decides which single row and column of EditorViewPane get all
        /// the space. The split type is set first, because ChangeSplitScreenViewVisibility checks
        /// IsSplitScreen() to decide whether to draw a border.
        /// </summary>
        public void SplitScreenNone()
        {
            m_LayoutManager.NormalViewProperty.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitNone;

            GridSplitterVert.Visibility = System.Windows.Visibility.Collapsed;
            GridSplitterHoriz.Visibility = System.Windows.Visibility.Collapsed;

            int editorIndex = 0;
            int selectedIndex = 0;
            System.Windows.Visibility paneVisibility = System.Windows.Visibility.Collapsed;

            foreach (HslScrollView view in m_EditorView.Values)
            {
                if (view == ActiveEditorView)
                {
                    paneVisibility = System.Windows.Visibility.Visible;
                    selectedIndex = editorIndex;
                }
                else
                {
                    paneVisibility = System.Windows.Visibility.Collapsed;
                }

                ChangeSplitScreenViewVisibility(view, paneVisibility);
                editorIndex++;
            }

            // If the frame reports no active editor for this layout, the main pane's editor is
            // shown instead, and selectedIndex stays 0 for a full-size top-left layout.
            if (ActiveEditorView == null && EditorViewMain != null && EditorViewMain.Children.Count > 0)
            {
                HslScrollView view = EditorViewMain.Children[0] as HslScrollView;
                if (view != null)
                {
                    ChangeSplitScreenViewVisibility(view, System.Windows.Visibility.Visible);
                    selectedIndex = 0;
                }
            }

            // Each index has a row and column state: 0 keeps the top row and left column, 1 the
            // bottom row and left column, 2 the top row and right column, 3 the bottom row and
            // right column. Any other value is treated like 0.
            switch (selectedIndex)
            {
                case 0:
                    m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    break;
                case 1:
                    m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                    m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    break;
                case 2:
                    m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                    break;
                case 3:
                    m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                    m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                    break;
                default:
                    m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    break;
            }

            SetEditorViewRegion(true);
        }

        /// <summary>
        /// Shows a stacked pair of editors, either Main with Pane2 or Pane3 with Pane4, depending
        /// on where the active editor is. Both rows are restored, and only one column is kept.
        /// </summary>
        public void SplitScreenHoriz()
        {
            InitSplitView();

            m_LayoutManager.NormalViewProperty.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitHoriz;

            GridSplitterVert.Visibility = System.Windows.Visibility.Collapsed;
            GridSplitterHoriz.Visibility = System.Windows.Visibility.Visible;

            int editorIndex = 0;
            // Counts the active editor's position. If none of the editors is active, the loop runs
            // to the end and the index equals the number of editors, for example 4, which selects
            // the second pair.
            foreach (HslScrollView view in m_EditorView.Values)
            {
                if (view == ActiveEditorView)
                    break;
                editorIndex++;
            }

            // Indices 0 and 1 (Main and Pane2) share the left column, so the vertical state keeps
            // that column. Indices 2 and 3 use the right column, so the vertical state is set to
            // Minimized.
            if (editorIndex < 2)
            {
                if (EditorViewMain.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewMain.Children[0], System.Windows.Visibility.Visible);

                if (EditorViewPane2.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane2.Children[0], System.Windows.Visibility.Visible);

                if (EditorViewPane3.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane3.Children[0], System.Windows.Visibility.Collapsed);
                if (EditorViewPane4.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane4.Children[0], System.Windows.Visibility.Collapsed);

                m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }
            else
            {
                if (EditorViewMain.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewMain.Children[0], System.Windows.Visibility.Collapsed);
                if (EditorViewPane2.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane2.Children[0], System.Windows.Visibility.Collapsed);

                if (EditorViewPane3.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane3.Children[0], System.Windows.Visibility.Visible);
                if (EditorViewPane4.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane4.Children[0], System.Windows.Visibility.Visible);

                m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }

            SetEditorViewRegion(true);
            SetFocusableActiveEditorView();
        }

        /// <summary>
        /// Shows a side-by-side pair: Main with Pane3 when the active editor's index is even, or
        /// Pane2 with Pane4 when it is odd. Both columns are restored, and only the top or the
        /// bottom row is kept.
        /// </summary>
        public void SplitScreenVert()
        {
            InitSplitView();

            m_LayoutManager.NormalViewProperty.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitVert;

            GridSplitterVert.Visibility = System.Windows.Visibility.Visible;
            GridSplitterHoriz.Visibility = System.Windows.Visibility.Collapsed;

            int editorIndex = 0;
            foreach (HslScrollView view in m_EditorView.Values)
            {
                if (view == ActiveEditorView)
                    break;
                editorIndex++;
            }

            // An even index (0 or 2) is in the top row, so the horizontal state keeps that row. An
            // odd index (1 or 3) is in the bottom row. For example, if no editor is active the
            // index is 4, which is even, so the top pair is shown.
            if (editorIndex % 2 == 0)
            {
                if (EditorViewMain.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewMain.Children[0], System.Windows.Visibility.Visible);

                if (EditorViewPane2.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane2.Children[0], System.Windows.Visibility.Collapsed);

                if (EditorViewPane3.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane3.Children[0], System.Windows.Visibility.Visible);
                if (EditorViewPane4.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane4.Children[0], System.Windows.Visibility.Collapsed);

                m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }
            else
            {
                if (EditorViewMain.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewMain.Children[0], System.Windows.Visibility.Collapsed);

                if (EditorViewPane2.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane2.Children[0], System.Windows.Visibility.Visible);

                if (EditorViewPane3.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane3.Children[0], System.Windows.Visibility.Collapsed);
                if (EditorViewPane4.Children.Count == 1)
                    ChangeSplitScreenViewVisibility(EditorViewPane4.Children[0], System.Windows.Visibility.Visible);

                m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized;
                m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }

            SetEditorViewRegion(true);
            SetFocusableActiveEditorView();
        }

        /// <summary>
        /// Shows all four editors, with both rows and both columns restored to equal halves.
        /// </summary>
        public void SplitScreenAll()
        {
            InitSplitView();

            m_LayoutManager.NormalViewProperty.SplitScreenType = HslDef.HslSplitScreenType.eScreenTypeSplitAll;

            GridSplitterVert.Visibility = System.Windows.Visibility.Visible;
            GridSplitterHoriz.Visibility = System.Windows.Visibility.Visible;

            foreach (HslScrollView view in m_EditorView.Values)
                ChangeSplitScreenViewVisibility(view, System.Windows.Visibility.Visible);

            m_LayoutManager.NormalViewProperty.EditorViewHorizSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            m_LayoutManager.NormalViewProperty.EditorViewVertSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;

            SetEditorViewRegion(true);
            SetFocusableActiveEditorView();
        }

        /// <summary>
        /// Returns false for any element that is not an HslScrollView. A view that is made visible
        /// while in split mode gets the active border; every other case removes the border.
        /// </summary>
        public bool ChangeSplitScreenViewVisibility(System.Windows.UIElement element, System.Windows.Visibility visibility)
        {
            HslScrollView view = element as HslScrollView;
            if (view == null)
                return false;

            view.Visibility = visibility;
            if (visibility == System.Windows.Visibility.Visible && m_LayoutManager.NormalViewProperty.IsSplitScreen())
                view.ActivateBorder();
            else
                view.DeactivateBorder();

            return true;
        }

        public void DragSplitterHoriz(bool isMax)
        {
        }
        public void DragSplitterVert(bool isMax)
        {
            HslDef.HslSplitScreenType splitScreenType = m_LayoutManager.NormalViewProperty.SplitScreenType;
            if (isMax == false)
            {
                if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitVert)
                    HslApp.ActorManager.Run("SplitScreenNone", null);
                else
                    HslApp.ActorManager.Run("SplitScreenVert", null);
            }
            else if (isMax == true)
            {
                if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitVert)
                    HslApp.ActorManager.Run("SplitScreenNone", null);
                else
                    HslApp.ActorManager.Run("SplitScreenVert", null);
            }
        }
        /// <summary>
        /// Toggles the horizontal split. None becomes Horiz and Horiz becomes None. In the Vert or
        /// All modes this runs the Vert action, so from All the horizontal divide is removed and
        /// the vertical one stays.
        /// </summary>
        public void UpdateSplitterHoriz()
        {
            HslDef.HslSplitScreenType splitScreenType = m_LayoutManager.NormalViewProperty.SplitScreenType;
            if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitNone)
                HslApp.ActorManager.Run("SplitScreenHoriz", null);
            else if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitHoriz)
                HslApp.ActorManager.Run("SplitScreenNone", null);
            else
                HslApp.ActorManager.Run("SplitScreenVert", null);
        }

        /// <summary>
        /// Mirrors UpdateSplitterHoriz: None becomes Vert, Vert becomes None, and the Horiz or All
        /// modes drop back to the Horiz action.
        /// </summary>
        public void UpdateSplitterVert()
        {
            HslDef.HslSplitScreenType splitScreenType = m_LayoutManager.NormalViewProperty.SplitScreenType;
            if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitNone)
                HslApp.ActorManager.Run("SplitScreenVert", null);
            else if (splitScreenType == HslDef.HslSplitScreenType.eScreenTypeSplitVert)
                HslApp.ActorManager.Run("SplitScreenNone", null);
            else
                HslApp.ActorManager.Run("SplitScreenHoriz", null);
        }

        /// <summary>
        /// After a split changes, the active editor gets focus and the border that marks it as the
        /// selected pane.
        /// </summary>
        private void SetFocusableActiveEditorView()
        {
            if (ActiveEditorView != null)
            {
                ActiveEditorView.SetFocus();
                ActiveEditorView.ActivateSelectedBorder();
            }
        }
        #endregion

        #region Splitter Event Handler
        /// <summary>
        /// Set when a drag starts. The first DragDelta that does work uses it to send
        /// OnEnterSizeMove and ResizingStarted once, then clears it. If the flag is still set when
        /// a drag completes, no delta was handled. The editor and notes splitters then only clear
        /// the flag and skip the completion work, which matches that no resize was ever started.
        /// </summary>
        private bool m_IsResizeDragStarted = false;

        private void gridSplitterThumbnail_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.SetSplitterState(HslDef.SplitterDragState.Start);

            m_IsResizeDragStarted = true;
        }

        /// <summary>
        /// Stores the new width as a ratio only when it is at least the view type's minimum, so a
        /// collapsed column cannot overwrite the restore ratio. The third argument, false, differs
        /// from the true passed by SetThumbnailViewWidth and SetThumbnailSize.
        /// </summary>
        private void gridSplitterThumbnail_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            m_IsResizeDragStarted = false;

            if (m_LayoutManager != null)
            {
                if (ActualWidth > 0.0)
                {
                    if (GetVerticalMinWidth() <= ViewLayout.ColumnDefinitions[0].Width.Value)
                    {
                        double fixedRatio = ViewLayout.ColumnDefinitions[0].Width.Value / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                        m_LayoutManager.NormalViewProperty.SetRestoreVerticalRatio(m_LayoutManager.NormalViewProperty.IsOutlineIcon, fixedRatio, false);
                    }
                }
            }

            if (m_ThumbnailView != null)
                m_ThumbnailView.SetSplitterState(HslDef.SplitterDragState.Complete);

            // A Restored column that has reached MaxWidth becomes Maximized. In any other state, a
            // width different from MaxWidth becomes Restored. A minimized column keeps its state
            // because its MaxWidth and width are both SideRegionMinWidth.
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterRestored)
            {
                if (ViewLayout.ColumnDefinitions[0].Width.Value == ViewLayout.ColumnDefinitions[0].MaxWidth)
                    m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
            }
            else
            {
                if (ViewLayout.ColumnDefinitions[0].Width.Value != ViewLayout.ColumnDefinitions[0].MaxWidth)
                    m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
            }

            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();

            // The editor column gets the pixels left after the side column and splitter, as a star
            // value. This subtraction is not floored at zero as in SetThumbnailViewProperty.
            ViewLayout.ColumnDefinitions[2].Width = new GridLength(ActualWidth - ViewLayout.ColumnDefinitions[0].Width.Value - GridSplitterThumbnail.ActualWidth, GridUnitType.Star);

            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingCompleted();
            }
            if (m_NotesViewHost != null)
                m_NotesViewHost.ResizingCompleted();

            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }

        /// <summary>
        /// The early return skips deltas only when the main editor's width has not changed and the
        /// side column is already Maximized. IsWidthEqualToBefore records the width as a side
        /// effect, so it is called on every delta before the state is checked.
        /// </summary>
        private void gridSplitterThumbnail_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // EditorViewMain.ActualWidth(오른쪽) 값의 변화가 없으면 동작 하지 않도록 체크한다.
            if (IsWidthEqualToBefore() && m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized)
                return;

            if (m_EditorView != null)
            {
                if (m_IsResizeDragStarted)
                {
                    foreach (HslScrollView view in m_EditorView.Values)
                    {
                        if (view.Visibility == System.Windows.Visibility.Visible)
                        {
                            view.OnEnterSizeMove();
                            view.ResizingStarted();
                        }
                    }
                }

                foreach (HslScrollView view in m_EditorView.Values)
                {
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingDelta();
                }
            }
            if (m_NotesViewHost != null)
            {
                if (m_IsResizeDragStarted)
                {
                    m_NotesViewHost.OnEnterSizeMove();
                    m_NotesViewHost.ResizingStarted();
                }
                m_NotesViewHost.ResizingDelta();
            }
            m_IsResizeDragStarted = false;
            
            if (m_LayoutManager.NormalViewProperty.ThumbnailViewSplitterState == HslNormalViewProperty.HslSplitterBarState.eSplitterMinimized)
            {
                // While minimized, a rightward drag of more than 80% of the gap between the
                // minimum width and SideRegionMinWidth restores the column. For example, with a
                // minimum of 120 and a side minimum of 20, the threshold is 80 pixels.
                double restoreCheckRatio = (GetVerticalMinWidth() - m_LayoutManager.NormalViewProperty.SideRegionMinWidth) * 0.8;
                if (e.HorizontalChange > restoreCheckRatio)
                {
                    if (m_LayoutManager.NormalViewProperty.IsOutlineIcon)
                    {
                        double restoreRatio = m_LayoutManager.NormalViewProperty.RestoreVerticalRatio;
                        // The restore ratio is temporarily set to the minimum width, so
                        // RestoreThumbnailView opens the column at its minimum. The saved ratio is
                        // put back afterwards, so a later restore still uses the user's chosen
                        // width.
                        m_LayoutManager.NormalViewProperty.RestoreVerticalRatio = GetVerticalMinWidth() / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                        RestoreThumbnailView();
                        m_LayoutManager.NormalViewProperty.RestoreVerticalRatio = restoreRatio;
                    }
                    else
                    {
                        double restoreRatio = m_LayoutManager.NormalViewProperty.RestoreVerticalOutlineRatio;
                        m_LayoutManager.NormalViewProperty.RestoreVerticalOutlineRatio = GetVerticalMinWidth() / ActualWidth * m_LayoutManager.NormalViewProperty.FixedUnit;
                        RestoreThumbnailView();
                        m_LayoutManager.NormalViewProperty.RestoreVerticalOutlineRatio = restoreRatio;
                    }
                }
            }
            else
            {
                // Outside the minimized state, a drag in either direction that is larger than the
                // full gap between the minimum width and SideRegionMinWidth collapses the column,
                // but only when it is already at or below the minimum. For example, with 120 and
                // 20 the threshold is 100 pixels.
                double restoreCheckRatio = GetVerticalMinWidth() - m_LayoutManager.NormalViewProperty.SideRegionMinWidth;
                if (Math.Abs(e.HorizontalChange) > restoreCheckRatio)
                {
                    if (GetVerticalMinWidth() >= ViewLayout.ColumnDefinitions[0].Width.Value)
                        MinimizeThumbnailView();
                }
            }

            if (m_ThumbnailView != null)
                m_ThumbnailView.SetSplitterState(HslDef.SplitterDragState.Dragging);
        }
        private void gridSplitterHoriz_DoubleClick(object sender, EventArgs e)
        {
            UpdateSplitterHoriz();
        }
        private void gridSplitterVert_DoubleClick(object sender, EventArgs e)
        {
            UpdateSplitterVert();
        }
        /// <summary>
        /// Only raises the flag that the next DragDelta of the editor or notes splitter uses.
        /// </summary>
        private void gridSplitter_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            m_IsResizeDragStarted = true;
        }
        /// <summary>
        /// Responds only when the main editor's height has changed since the last height check. The
        /// notes view is not notified, because this splitter only divides the editor area.
        /// </summary>
        private void gridSplitterHoriz_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // EditorViewMain.ActualHeight 값의 변화가 없으면 동작 하지 않도록 체크한다.
            if (IsHeightEqualToBefore())
                return;

            if (m_EditorView != null)
            {
                if (m_IsResizeDragStarted)
                {
                    foreach (HslScrollView view in m_EditorView.Values)
                    {
                        if (view.Visibility == System.Windows.Visibility.Visible)
                        {
                            view.OnEnterSizeMove();
                            view.ResizingStarted();
                        }
                    }
                }

                foreach (HslScrollView view in m_EditorView.Values)
                {
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingDelta();
                }
            }

            m_IsResizeDragStarted = false;
        }

        /// <summary>
        /// Uses the same width cache as the thumbnail splitter, so the comparison is against the
        /// last width recorded by either splitter.
        /// </summary>
        private void gridSplitterVert_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // EditorViewMain.ActualWidth(오른쪽) 값의 변화가 없으면 동작 하지 않도록 체크한다.
            if (IsWidthEqualToBefore())
                return;

            if (m_EditorView != null)
            {
                if (m_IsResizeDragStarted)
                {
                    foreach (HslScrollView view in m_EditorView.Values)
                    {
                        if (view.Visibility == System.Windows.Visibility.Visible)
                        {
                            view.OnEnterSizeMove();
                            view.ResizingStarted();
                        }
                    }
                }

                foreach (HslScrollView view in m_EditorView.Values)
                {
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingDelta();
                }
            }
            
            m_IsResizeDragStarted = false;
        }

        private void gridSplitterHoriz_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (m_IsResizeDragStarted)
            {
                m_IsResizeDragStarted = false;
                return;
            }

            if (m_LayoutManager != null)
            {
                if (ActualHeight > 0.0)
                {
                    // If either editor row's height value falls to EditorViewPane.MinHeight or
                    // below, the horizontal split is toggled through UpdateSplitterHoriz instead
                    // of keeping a sliver of a pane.
                    double restoreValue = EditorViewPane.RowDefinitions[0].Height.Value;
                    double adjustValue = EditorViewPane.RowDefinitions[2].Height.Value;
                    if (restoreValue <= EditorViewPane.MinHeight)
                    {
                        UpdateSplitterHoriz();
                    }
                    else if (adjustValue <= EditorViewPane.MinHeight)
                    {
                        UpdateSplitterHoriz();
                    }
                }
            }

            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingCompleted();
            }
        }

        private void gridSplitterVert_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (m_IsResizeDragStarted)
            {
                m_IsResizeDragStarted = false;
                return;
            }

            if (m_LayoutManager != null)
            {
                if (ActualWidth > 0.0)
                {
                    // Works like the horizontal check: a column at or below
                    // EditorViewPane.MinWidth toggles the vertical split through
                    // UpdateSplitterVert.
                    double restoreValue = EditorViewPane.ColumnDefinitions[0].Width.Value;
                    double adjustValue = EditorViewPane.ColumnDefinitions[2].Width.Value;
                    if (restoreValue <= EditorViewPane.MinWidth)
                    {
                        UpdateSplitterVert();
                    }
                    else if (adjustValue <= EditorViewPane.MinWidth)
                    {
                        UpdateSplitterVert();
                    }
                }
            }

            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingCompleted();
            }
        }

        /// <summary>
        /// Both the editors and the notes view get the resize notifications, because this splitter
        /// changes the heights of both.
        /// </summary>
        private void gridSplitterNote_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (IsHeightEqualToBefore())
                return;

            if (m_EditorView != null)
            {
                if (m_IsResizeDragStarted)
                {
                    foreach (HslScrollView view in m_EditorView.Values)
                    {
                        if (view.Visibility == System.Windows.Visibility.Visible)
                        {
                            view.OnEnterSizeMove();
                            view.ResizingStarted();
                        }
                    }
                }

                foreach (HslScrollView view in m_EditorView.Values)
                {
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingDelta();
                }
            }

            if (m_NotesViewHost != null)
            {
                if (m_IsResizeDragStarted)
                {
                    m_NotesViewHost.OnEnterSizeMove();
                    m_NotesViewHost.ResizingStarted();
                }
                m_NotesViewHost.ResizingDelta();
            }
            m_IsResizeDragStarted = false;
        }

        private void gridSplitterNote_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            if (m_IsResizeDragStarted)
            {
                m_IsResizeDragStarted = false;
                return;
            }

            if (m_LayoutManager != null)
            {
                if (ActualHeight > 0.0)
                {
                    // An editor row shorter than the maximum is stored as a ratio and the notes
                    // state becomes Restored. For example, 600 / 800 × 100 = 75 with a FixedUnit
                    // of 100. At or past the maximum, the notes are treated as hidden (Maximized)
                    // and the stored ratio is left unchanged.
                    double actualHeight = RightViewPane.RowDefinitions[0].Height.Value;
                    double maxHeight = GetHorizontalMaxHeight();
                    double minHeight = GetHorizontalMinHeight();

                    if (actualHeight < maxHeight)
                    {
                        double fixedRatio = actualHeight / ActualHeight * m_LayoutManager.NormalViewProperty.FixedUnit;
                        m_LayoutManager.NormalViewProperty.SetRestoreHorizontalRatio(fixedRatio);

                        m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterRestored;
                    }
                    else
                    {
                        m_LayoutManager.NormalViewProperty.NoteViewSplitterState = HslNormalViewProperty.HslSplitterBarState.eSplitterMaximized;
                    }

                    // The notes row gets the remaining height minus the splitter, floored at zero,
                    // as a star value.
                    double restHeight = ActualHeight - RightViewPane.RowDefinitions[0].Height.Value - GridSplitterNote.ActualHeight;
                    if (restHeight < 0) restHeight = 0;
                    RightViewPane.RowDefinitions[2].Height = new GridLength(restHeight, GridUnitType.Star);
                }
            }
            if (m_EditorView != null)
            {
                foreach (HslScrollView view in m_EditorView.Values)
                    if (view.Visibility == System.Windows.Visibility.Visible)
                        view.ResizingCompleted();
            }
            if (m_NotesViewHost != null)
                m_NotesViewHost.ResizingCompleted();
        }

        /// <summary>
        /// Returns true when the main editor's width matches the last recorded value. Otherwise it
        /// records the new width and returns false. The first call compares against the initial
        /// value of 0. The comparison is exact floating-point equality.
        /// </summary>
        bool IsWidthEqualToBefore()
        {
            if (m_BeforeEditorViewMainWidth == EditorViewMain.ActualWidth)
                return true;

            m_BeforeEditorViewMainWidth = EditorViewMain.ActualWidth;
            return false;
        }

        /// <summary>
        /// Height counterpart of IsWidthEqualToBefore. It is shared by the horizontal editor
        /// splitter and the notes splitter, so each compares against the last height recorded by
        /// either.
        /// </summary>
        bool IsHeightEqualToBefore()
        {
            if (m_BeforeEditorViewMainHeight == EditorViewMain.ActualHeight)
                return true;

            m_BeforeEditorViewMainHeight = EditorViewMain.ActualHeight;
            return false;
        }
        double m_BeforeEditorViewMainWidth = 0.0;
        double m_BeforeEditorViewMainHeight = 0.0;
        #endregion

        /// <summary>
        /// Restores the side region at its stored ratio, the same as the snap button's Restore
        /// event.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RestoreThumbnailView();
        }

        private void animation_Complate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reapplies the stored column and row ratios after each size change, so the side column
        /// and notes area keep their proportions of the new size.
        /// </summary>
        private void HslNormalLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetThumbnailViewProperty();
            SetNoteViewProperty();
        }

        /// <summary>
        /// An edge drag of the workspace is handled like the start of a splitter resize, for the
        /// visible editors and the notes view.
        /// </summary>
        private void workspaceManager_EdgeDragStart(object sender, MouseEventArgs e)
        {
            OnEnterSizeMove();
            ResizingStarted();
        }

        private void workspaceManager_EdgeDragEnd(object sender, MouseEventArgs e)
        {
            ResizingCompleted();
        }

        /// <summary>
        /// Hover borders are shown only in split mode, and only for a pane that holds exactly one
        /// child.
        /// </summary>
        private void EditorViewPane_MouseEnter(object sender, MouseEventArgs e)
        {
            if (m_LayoutManager.NormalViewProperty.IsSplitScreen() == false)
                return;

            Grid viewPane = sender as Grid;
            if (viewPane == null || viewPane.Children.Count != 1)
                return;
            HslScrollView scrollView = viewPane.Children[0] as HslScrollView;
            if (scrollView != null)
                scrollView.ActivateHoverBorder();
        }

        private void EditorViewPane_MouseLeave(object sender, MouseEventArgs e)
        {
            if (m_LayoutManager.NormalViewProperty.IsSplitScreen() == false)
                return;

            Grid viewPane = sender as Grid;
            if (viewPane == null || viewPane.Children.Count != 1)
                return;

            HslScrollView scrollView = viewPane.Children[0] as HslScrollView;
            if (scrollView != null)
            {
                // The border stays while the scroll view still reports the pointer inside it, so
                // leaving the pane's Grid alone does not clear it.
                if (scrollView.IsMouseInside == false)
                    scrollView.DeactivateHoverBorder();
            }
        }

        private void ScrollView_MouseHover(object sender)
        {
            if (m_LayoutManager.NormalViewProperty.IsSplitScreen() == false)
                return;

            HslScrollView scrollView = sender as HslScrollView;
            if (scrollView == null)
                return;

            scrollView.ActivateHoverBorder();
        }

        private void ScrollView_MouseLeave(object sender)
        {
            if (m_LayoutManager.NormalViewProperty.IsSplitScreen() == false)
                return;

            HslScrollView scrollView = sender as HslScrollView;
            if (scrollView == null)
                return;

            // Cleared only when WPF no longer reports the pointer over the scroll view.
            if (scrollView.IsMouseOver == false)
                scrollView.DeactivateHoverBorder();
        }

        private void NativeView_SetFocus(object sender)
        {
            HslScrollView scrollView = sender as HslScrollView;
            if (scrollView == null)
                return;

            // Runs only after the layout is loaded, when the focused editor's visibility differs
            // from the layout's own, for example a collapsed split pane. Re-running the current
            // split mode, which works from ActiveEditorView, makes that editor visible. The All
            // mode needs nothing here, because it shows every editor.
            if (scrollView.Visibility != Visibility && IsLoaded)
            {
                switch (m_LayoutManager.NormalViewProperty.SplitScreenType)
                {
                    case HslDef.HslSplitScreenType.eScreenTypeSplitNull:
                    case HslDef.HslSplitScreenType.eScreenTypeSplitNone:
                        SplitScreenNone();
                        break;
                    case HslDef.HslSplitScreenType.eScreenTypeSplitHoriz:
                        SplitScreenHoriz();
                        break;
                    case HslDef.HslSplitScreenType.eScreenTypeSplitVert:
                        SplitScreenVert();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// A change in the frame window's state, such as maximizing or restoring it, changes the
        /// available space, so the thumbnail sizes are refreshed.
        /// </summary>
        private void FrameWindow_StateChanged(object sender, EventArgs e)
        {
            if (m_ThumbnailView != null)
                m_ThumbnailView.UpdateViewSize();
        }
    }
}
