/*
 * Hosts a workspace element in a WPF popup that is moved, resized, shown and hidden through its
 * native window handle. The popup's child is a WorkspaceBorder, and the element assigned to
 * Workspace is placed inside it. Resize sizes the popup to a given rectangle, sizes the workspace
 * to the border's content area, then raises Resized. The handle is resolved lazily from the
 * child's presentation source and cached, and handle-based calls do nothing until it exists. Mouse
 * presses and incoming keyboard focus move focus to the main frame window when focus is not
 * already inside the popup.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;

namespace Talretec.Controls.Native
{
    public class FloatingWorkspaceImplAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Generated once in the constructor; because the popup caches its peer, the automation id
        /// stays the same for as long as that peer is kept.
        /// </summary>
        public readonly string guid;
        
        #region Constructor
        public FloatingWorkspaceImplAutomationPeer(FloatingWorkspaceImpl owner)
            : base(owner)
        {
            guid = Guid.NewGuid().ToString();
        }
        #endregion

        #region Overtrides
        protected override string GetAutomationIdCore()
        {
            return guid;
        }

        protected override string GetClassNameCore()
        {
            return "FloatingWorkspaceImpl";
        }

        protected override string GetNameCore()
        {
            return "FloatingWorkspace";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom control type; the name and class name are fixed strings, whereas the toolbar
            // peer uses the caption.
            return AutomationControlType.Custom;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            FloatingWorkspaceImpl target = Owner as FloatingWorkspaceImpl;
            // Returns null, meaning no children, when no Workspace has been assigned.
            if (target == null || target.Workspace == null || target.Workspace == null)
                return null;

            List<AutomationPeer> children = null;
            // The assigned workspace element is reported as the peer's only child.
            AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(target.Workspace);
            if (peer != null)
            {
                children = new List<AutomationPeer>() { peer };
            }

            return children;
        }
        #endregion
    }

    /// <summary>
    /// 可浮动工作区内部实现
    /// </summary>
    public sealed class FloatingWorkspaceImpl : Popup, IDisposable
    {

        #region Constructor

        /// <summary>
        /// 构造一个浮动工作区
        /// </summary>
        /// <param name="engine">所翱引擎.</param>
        /// <param name="frameWindowImpl">主窗口.</param>
        public FloatingWorkspaceImpl(Engine engine,
                                     FrameWindowImpl frameWindowImpl)
        {
            frameWindowRef = frameWindowImpl;
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0, 0, 0, 0);
            // FlowDirection is copied only here; later changes on the frame window are not
            // followed.
            this.FlowDirection = frameWindowImpl.FlowDirection; //继承视图流向，保持视图流向的一致性
            this.workspaceBorder = new WorkspaceBorder(engine);
            this.Child = workspaceBorder;
        }

        #endregion

        #region Private Member Variables

        private FrameWindowImpl frameWindowRef;
        private IntPtr hwnd = IntPtr.Zero;
        private WorkspaceBorder workspaceBorder;
        private FrameworkElement workspace;
        #endregion

        #region  自定义属性

        /// <summary>
        /// Backing field for IsDragging; its setter also copies the value to the border.
        /// </summary>
        private bool isDragging;
        #endregion

        #region Public Properties

        /// <summary>
        /// 工作空间
        /// </summary>
        public FrameworkElement Workspace
        {
            get
            {
                return workspace;
            }
            set
            {
                workspace = value;
                // After Dispose the border is null, so the setter only stores the field and the
                // element is not placed anywhere.
                if (workspaceBorder != null)
                {
                    workspaceBorder.Child = workspace;
                }
            }
        }

        /// <summary>
        /// 标识是否有拖拽操作
        /// </summary>
        public bool IsDragging
        {
            get { return isDragging; }
            set
            {
                isDragging = value;
                if (workspaceBorder != null)
                {
                    workspaceBorder.IsDragging = isDragging;
                }
            }
        }

        /// <summary>
        /// 窗体句柄
        /// </summary>
        public IntPtr Hwnd
        {
            get
            {
                // Same lazy lookup as the toolbar: zero until the popup has opened and its child
                // has an HwndSource, retried on each access while zero.
                if (hwnd == IntPtr.Zero && Child != null)
                {
                    HwndSource hwndSource = PresentationSource.FromVisual(Child) as HwndSource;
                    if (hwndSource != null)
                    {
                        hwnd = hwndSource.Handle;
                    }
                }
                return hwnd;
            }
        }
        #endregion

        #region Implement Interface IDispose

        public void Dispose()
        {
            Dispose(true);
        }


        private bool disposed;

        private void Dispose(bool disposing)
        {
            if(disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                // Hide runs before the cache is cleared and Child is removed, since the Hwnd
                // lookup depends on both.
                Hide();
                hwnd = IntPtr.Zero;
                workspace = null;
                frameWindowRef = null;

                if (workspaceBorder != null)
                {
                    workspaceBorder.Dispose();
                    workspaceBorder = null;
                    Child = null;
                }

                automationPeer = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            // Drops every Resized subscriber.
            Resized = null;
        }

        #endregion

        #region  Override

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            if (automationPeer == null)
            {
                automationPeer = new FloatingWorkspaceImplAutomationPeer(this);
            }

            return automationPeer;
        }

        private FloatingWorkspaceImplAutomationPeer automationPeer;

        /// <summary>
        /// 当鼠标左键按下时触发事件
        /// </summary>
        /// <param name="e">事件类型.</param>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            //使子视图能获得焦点
            if (frameWindowRef != null && !IsKeyboardFocusWithin)
            {
                // Focus goes to the frame window only when no element inside the popup already has
                // keyboard focus, so clicks inside a focused workspace keep their focus.
                frameWindowRef.Focus();
            }
        }

        /// <summary>
        /// 当键盘按下时触发事件
        /// </summary>
        /// <param name="e">事件.</param>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);

            // Same redirection as on mouse down, but skipped when the frame window itself already
            // holds keyboard focus, so Focus is not called again on it.
            if (frameWindowRef != null && !IsKeyboardFocusWithin
                && !frameWindowRef.IsKeyboardFocused)
            {
                frameWindowRef.Focus();
            }
        }

        #endregion

        #region  Public Methods

        /// <summary>
        /// 移动窗体
        /// </summary>
        /// <param name="dipX">x坐标.</param>
        /// <param name="dipY">y坐标.</param>
        public void Move(double dipX, double dipY)
        {
            if (Hwnd != IntPtr.Zero)
            {
                // The DIP position is converted to device pixels and truncated by the int casts
                // before the native move.
                Point px = CoordinateUtil.DipPointToPixelPoint(new Point(dipX, dipY));

                NativeMethods.MoveWindow(Hwnd, (int)px.X, (int)px.Y, 0, 0, true);
            }
        }

        /// <summary>
        /// 设置大小
        /// </summary>
        /// <param name="dipRect">浮动区域.</param>
        public void Resize(Rect dipRect)
        {
            // Preconditions: Workspace must be set and the object must not be disposed, because
            // workspace and workspaceBorder are used here without null checks. The popup takes the
            // full rectangle size, while the workspace gets the content rectangle the border
            // computes from it.
            this.Width = dipRect.Width;
            this.Height = dipRect.Height;

            Rect rect = workspaceBorder.GetContentRect(dipRect);

            workspace.Width = rect.Width;
            workspace.Height = rect.Height;
            if (Resized != null)
            {
                // Raised only after all sizes are set, with null event args.
                Resized(this, null);
            }
        }

        /// <summary>
        /// 获得窗体区域
        /// </summary>
        /// <returns></returns>
        public Rect GetRect()
        {
            if (Hwnd != IntPtr.Zero)
            {
                Rect rect = CoordinateUtil.GetWindowRect(Hwnd);

                // The position comes from the native window, but the size comes from Width and
                // Height as set by Resize; before any Resize these are NaN, the WPF default.
                return new Rect(rect.Left, rect.Top, Width, Height);
            }

            return Rect.Empty;
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public void Show()
        {
            if (Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(hwnd, 8);
            }
        }

        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public void Hide()
        {
            if (Hwnd != IntPtr.Zero)
            {
                NativeMethods.ShowWindow(hwnd, 0);
            }
        }


        /// <summary>
        /// 重绘窗体
        /// </summary>
        public void SetTopMost()
        {
            // While keyboard focus is inside the workspace, the call returns without touching the
            // window.
            if (Workspace != null && Workspace.IsKeyboardFocusWithin)
                return;

            if (Hwnd != IntPtr.Zero)
            {
                // Same native call and argument as Show.
                NativeMethods.ShowWindow(hwnd, 8);
            }
        }

        #endregion

        #region Custom Event

        /// <summary>
        /// 当Resize事件时发生
        /// </summary>
        public event RoutedEventHandler Resized;
        #endregion
        static FloatingWorkspaceImpl()
        {
            // Overriding the default style key makes WPF look up a theme style keyed by this type
            // instead of the Popup style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (FloatingWorkspaceImpl),
                                                     new FrameworkPropertyMetadata(typeof (FloatingWorkspaceImpl)));
        }
    }
}
