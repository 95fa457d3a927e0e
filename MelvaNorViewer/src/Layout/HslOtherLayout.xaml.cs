/*
 * Hosts a single HslScrollView as the editor view inside EditorViewPane and exposes it through the
 * IHslViewLayout members. Most members forward to that host after a null check, so before
 * InitLayout creates it they do nothing or return false. Members for thumbnail, note and
 * multi-view navigation are left empty or return fixed values, since this layout has only the one
 * view. The host is built from the layout manager's FrameProxy, so the two-argument constructor
 * must run before InitLayout. Dispose detaches event handlers, empties the pane and disposes the
 * host once.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using Talretec.Controls.Manager;
using BriraTor;

namespace Hsl.Layout
{
    /// <summary>
    /// HslOtherLayout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HslOtherLayout : Grid, IHslViewLayout, IDisposable
    {
        #region Member inits

        /// <summary>
        /// Edge-drag events are hooked and unhooked only when this field is not null at the time
        /// RegisterEvent or UnregisterEvent runs.
        /// </summary>
        private WorkspaceManager _workspaceManager;
        private HslLayoutManager _layoutManager;
        private HslScrollView _viewHost;
        private bool _disposed;
        /// <summary>
        /// Passed to the HslScrollView constructor when the host is first created; changing it
        /// later has no effect on an existing host.
        /// </summary>
        private bool _isSupportRuler = true;
        #endregion

        #region constructor

        public HslOtherLayout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the manager and ruler flag for CreateViewHost and subscribes events; the
        /// parameterless constructor skips both, so InitLayout then fails when it reads
        /// _layoutManager.FrameProxy.
        /// </summary>
        public HslOtherLayout(HslLayoutManager layoutManager, bool isUseRuler)
        {
            InitializeComponent();
            _layoutManager = layoutManager;
            _isSupportRuler = isUseRuler;

            RegisterEvent();
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        ///Dispose() 호출 시 관련된 모든 리소스를 정리합니다.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose(bool disposing) 는 실질적인 정리 작업을 수행합니다.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls harmless: the second call returns before touching the
            // already cleared fields.
            if (_disposed)
                return;

            if (disposing)
            {
                // 컴포넌트에서 클린 업 코드
                UnregisterEvent();

                _layoutManager = null; // group class를 dispose할 수 없다.

                _workspaceManager = null;

                // The pane is cleared before the host is disposed, so the disposed host is no
                // longer a child of this grid.
                EditorViewPane.Children.Clear();

                if (_viewHost != null)
                {
                    _viewHost.Dispose();
                    _viewHost = null;
                }
            }
            _disposed = true;
        }

        #endregion

        #region EventHandler
        private void HslOtherLayout_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusEditorView();
        }

        /// <summary>
        /// The host is told to enter size-move mode before resizing starts; the bool result of
        /// OnEnterSizeMove is ignored here.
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

        #endregion

        #region Public 메서드

        public void InitLayout()
        {
            // Guards against adding a second host on repeated calls; CreateViewHost also reuses an
            // existing _viewHost, so the pane's first child is always that one instance.
            if (EditorViewPane.Children.Count == 0)
            {
                EditorViewPane.Children.Add(CreateViewHost());
                EditorViewPane.Children[0].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// true saves and false loads the host's view properties; both do nothing while no host
        /// exists.
        /// </summary>
        public void Serialize(bool isSave)
        {
            if (isSave == true)
            {
                SaveViewProperty();
            }
            else
            {
                LoadViewProperty();
            }
        }

        /// <summary>
        /// This layout has nothing to restore, so callers are told no restore is pending and
        /// RestoreLayout is empty.
        /// </summary>
        public bool IsRestoreLayout()
        {
            return false;
        }

        public void RestoreLayout()
        {
        }

        public void DestroyMediaController()
        {
            if (_viewHost != null)
                _viewHost.DestroyMediaController();
        }

        public void InvalidateView()
        {
            if (_viewHost != null)
                _viewHost.InvalidateView();
        }

        public void ChangedSkin()
        {
            // 스킨이 변경된 UI의 경우에 수행할 작업
            InvalidateView();
        }

        public void SetActiveLayout(bool isRTLView)
        {
            if (_viewHost != null)
            {
                _viewHost.OnChangeLayout();
                _viewHost.SetFocus();
            }

            SetRTLView(isRTLView);
        }

        public void UpdateLayoutFrame(bool isRTLView)
        {
            // 표시/숨기기 단계에서는 LayoutTransform을 변경할 필요 없다.

            SetRTLView(isRTLView);
        }

        public void UpdateSizeLayout()
        {
        }

        public void SetThumbnailViewWidth(double width)
        {
        }

        public void SetFocusEditorView()
        {
            if (_viewHost == null) return;
            _viewHost.SetFocus();
        }

        public void SetFocusActiveView()
        {
            if (_layoutManager == null) return;
            if (_layoutManager.FrameProxy == null) return;
            // Focus moves only when this layout's view style (0 unless a subclass overrides
            // GetViewStyle) matches the frame's active view style, so an inactive layout never
            // takes focus.
            if (GetViewStyle() != _layoutManager.FrameProxy.GetActiveViewStyle()) return;
            if (_viewHost != null)
                _viewHost.SetFocus();
        }

        public void SetFocusNextView()
        {
        }

        public void SetFocusPrevView()
        {
        }

        /// <summary>
        /// The viewStyle argument is ignored because there is only one view; the result is null
        /// until InitLayout has created the host.
        /// </summary>
        public object GetView(int viewStyle)
        {
            return _viewHost;

        }

        public Point GetScrollDevicePos(int pageIndex)
        {
            return default(Point);
        }

        public void OnIdle()
        {
        }

        /// <summary>
        /// Returns false without a host, otherwise whatever the host reports.
        /// </summary>
        public bool OnEnterSizeMove()
        {
            if (_viewHost == null) return false;
            return _viewHost.OnEnterSizeMove();
        }

        public void OnMouseWheel(int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
        }

        public void ResizingStarted()
        {
            if (_viewHost != null)
                _viewHost.ResizingStarted();
        }

        public void ResizingCompleted()
        {
            if (_viewHost != null)
                _viewHost.ResizingCompleted();
        }

        public void ResizingDelta()
        {
            if (_viewHost != null)
                _viewHost.ResizingDelta();
        }

        public void ToggleShowHideNoteTextView()
        {
            // do nothing.
        }

        public bool IsShowSlideNoteTextView()
        {
            return false;
        }

        #endregion

        #region Private 메서드

        /// <summary>
        /// Used both as the style passed to the new host and for the comparison in
        /// SetFocusActiveView; a subclass can override it to report another style.
        /// </summary>
        public virtual int GetViewStyle()
        {
            return 0;
        }

        private void RegisterEvent()
        {
            Loaded += HslOtherLayout_Loaded;

            if (_workspaceManager != null)
            {
                _workspaceManager.EdgeDragStart += workspaceManager_EdgeDragStart;
                _workspaceManager.EdgeDragEnd += workspaceManager_EdgeDragEnd;
            }
        }

        private void UnregisterEvent()
        {
            Loaded -= HslOtherLayout_Loaded;

            if (_workspaceManager != null)
            {
                _workspaceManager.EdgeDragStart -= workspaceManager_EdgeDragStart;
                _workspaceManager.EdgeDragEnd -= workspaceManager_EdgeDragEnd;
            }
        }

        /// <summary>
        /// Creates the host lazily on first call and returns the same instance afterwards; the pane
        /// margin is copied at creation time only.
        /// </summary>
        private FrameworkElement CreateViewHost()
        {
            if (_viewHost == null)
                _viewHost = new HslScrollView(_layoutManager.FrameProxy, GetViewStyle(), Visibility.Hidden, Visibility.Collapsed, EditorViewPane.Margin, _isSupportRuler);
            return _viewHost;
        }

        private void SaveViewProperty()
        {
            if (_viewHost != null)
                _viewHost.Serialize(true);
        }

        private void LoadViewProperty()
        {
            if (_viewHost != null)
                _viewHost.Serialize(false);
        }

        /// <summary>
        /// Setting FlowDirection on the grid mirrors it and its children for right-to-left display;
        /// any other value of the flag restores left-to-right.
        /// </summary>
        private void SetRTLView(bool isRTLView)
        {
            if (isRTLView == true)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else
            {
                FlowDirection = FlowDirection.LeftToRight;
            }
        }

        public void NotifyStartDrag()
        {
            if (_viewHost != null)
                _viewHost.NotifyStartDrag();
        }

        public void NotifyEndDrag()
        {
            if (_viewHost != null)
                _viewHost.NotifyEndDrag();
        }
        #endregion

    }
}
