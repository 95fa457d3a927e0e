/*
 * Hosts a toolbar in a transparent WPF popup whose native window is moved and shown directly
 * through its window handle. A ToolBarBorderImpl supplies the caption and close button. Its
 * CaptionDrag events become window moves, and its Close event closes the popup and is passed on as
 * ClickedCloseButton. The handle is looked up lazily from the popup child's presentation source,
 * cached, and cleared when the popup closes. Until the popup has opened, Move, Show, Hide and
 * SetTopMost do nothing and GetRect returns Rect.Empty. The companion automation peer exposes the
 * toolbar as a ToolBar control named after its Caption, with the border's content as its one
 * child.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    public class FloatingToolBarImplAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Constructor
        public FloatingToolBarImplAutomationPeer(FloatingToolBarImpl owner)
            : base(owner)
        {
        }
        #endregion

        #region Overtrides
        protected override string GetClassNameCore()
        {
            return "FloatingToolBarImpl";
        }

        protected override string GetNameCore()
        {
            // Returns the owner's Caption, or an empty string when the caption is null or empty,
            // so the peer never reports a null name.
            return String.IsNullOrEmpty((Owner as FloatingToolBarImpl).Caption) ? string.Empty : (Owner as FloatingToolBarImpl).Caption;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ToolBar;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            FloatingToolBarImpl target = Owner as FloatingToolBarImpl;
            // With no border, content that is not a UIElement, or content that gets no peer, the
            // method returns null, which the automation framework treats as having no children.
            if (target == null || target.ToolBarBorder == null)
                return null;

            List<AutomationPeer> children = null;

            // Only the border's content is exposed, not the border's own template parts such as
            // the caption or close button; that content is the element passed to SetContent.
            UIElement child = target.ToolBarBorder.Content as UIElement;
            if (child != null)
            {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(child);
                if (peer != null)
                {
                    children = new List<AutomationPeer>() { peer };
                }
            }

            return children;
        }

        #endregion
    }

    /// <summary>
    /// 工具栏实现
    /// </summary>
    public sealed class FloatingToolBarImpl : Popup, IDisposable
    {
        #region Constructor

        /// <summary>
        /// 工具栏实现
        /// </summary>
        /// <param name="engine">The engine.</param>
        public FloatingToolBarImpl(Engine engine)
        {
            // After opening, the popup's position is changed by Move, which moves the native
            // window directly.
            this.Placement = PlacementMode.Custom;
            this.PlacementRectangle = new Rect(0, 0, 0, 0);
            // AllowsTransparency lets the popup window render transparent regions, so only what
            // the border template draws is visible.
            this.AllowsTransparency = true;
            this.toolBarBorder = new ToolBarBorderImpl();
            // Both subscriptions are removed again by UnregisterEvent during Dispose.
            this.toolBarBorder.CaptionDrag += toolBarBorder_CaptionDrag;
            toolBarBorder.Close += toolBarBorder_Close;
            this.Child = toolBarBorder;
        }

        #endregion

        #region Private Member Variables

        private ToolBarBorderImpl toolBarBorder;

        #endregion

        #region Private Properties

        /// <summary>
        /// Cached native handle; zero means not looked up yet, or reset by OnClosed or Dispose.
        /// </summary>
        private IntPtr hwnd = IntPtr.Zero;
        #endregion

        #region Public Read-Only Properties

        /// <summary>
        /// 窗体可拖拽自定义标题栏实例
        /// </summary>
        public ToolBarBorderImpl ToolBarBorder
        {
            get { return toolBarBorder; }
        }
        #endregion

        #region  Custom Event

        /// <summary>
        /// 工具栏实现的关闭按扭点击事件
        /// </summary>
        public event EventHandler ClickedCloseButton;
        #endregion

        #region  依赖属性

        /// <summary>
        /// 标题值依赖属性
        /// </summary>
        public static readonly DependencyProperty CaptionProperty;

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set
            {
                SetValue(CaptionProperty, value);
                // Only this CLR setter copies the value to the border; a value set on
                // CaptionProperty through SetValue or a binding is stored here but does not reach
                // the border's displayed caption.
                toolBarBorder.Caption = value;
            }
        }
        
        /// <summary>
        /// 标题显示附加属性
        /// </summary>
        public Visibility TitleVisibility
        {
            get 
            {
                // After Dispose the border is null: the getter then reports Visible and the setter
                // ignores the value.
                if (toolBarBorder != null)
                    return toolBarBorder.TitleVisibility;

                return Visibility.Visible;
            }
            set  
            {
                if (toolBarBorder != null)
                    toolBarBorder.TitleVisibility = value;
            }
        }

        /// <summary>
        /// 工具栏息柄
        /// </summary>
        public IntPtr Hwnd
        {
            get
            {
                // The lookup runs only while the cache is zero and the popup has a child; before
                // the popup has opened the child has no HwndSource, so nothing is cached and the
                // lookup is retried on the next access.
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

        #region Override

        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and cached, so automation clients keep talking to the same
            // peer until Dispose drops it.
            if (automationPeer == null)
            {
                automationPeer = new FloatingToolBarImplAutomationPeer(this);
            }

            return automationPeer;
        }

        private FloatingToolBarImplAutomationPeer automationPeer;

        /// <summary>
        /// 当浮动工具栏关闭时
        /// </summary>
        /// <param name="e">附加事件类型.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Clearing the cache makes the next Hwnd access look the handle up again instead of
            // returning the one found before closing.
            hwnd = IntPtr.Zero;
        }
        #endregion

        #region Private Event Handlers

        /// <summary>
        /// 拖动事件类型
        /// </summary>
        /// <param name="sender">订阅者.</param>
        /// <param name="lastMousePoint">鼠标最后位置.</param>
        /// <param name="e">附加事件.</param>
        private void toolBarBorder_CaptionDrag(object sender, Point lastMousePoint, MouseEventArgs e)
        {
            // lastMousePoint is the border's screen point from the previous drag event, and the
            // window is shifted by its difference from the current screen point. Example: window
            // at (100, 50), last point (200, 60), current point (210, 65) gives Move(110, 55).
            Point currentPoint = CoordinateUtil.GetScreenPoint(toolBarBorder, e.GetPosition(toolBarBorder));

            if (Hwnd != IntPtr.Zero)
            {
                Rect window = CoordinateUtil.GetWindowRect(Hwnd);

                double left = window.Left + currentPoint.X - lastMousePoint.X;
                double top = window.Top + currentPoint.Y - lastMousePoint.Y;

                Move(left, top);
            }
        }

        private void toolBarBorder_Close(object sender, EventArgs e)
        {
            // The popup is closed before ClickedCloseButton is raised, so subscribers already see
            // IsOpen as false; e comes from the border's Close event, which passes null.
            IsOpen = false;

            if (ClickedCloseButton != null)
            {
                ClickedCloseButton(this, e);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// 窗体移动
        /// </summary>
        /// <param name="dipX">Dip x.</param>
        /// <param name="dipY">Dip y.</param>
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
        /// 获得窗体区域
        /// </summary>
        /// <returns></returns>
        public Rect GetRect()
        {
            // Returns Rect.Empty while no handle is available, so callers should test IsEmpty
            // before using the result.
            if (Hwnd != IntPtr.Zero)
            {
                return CoordinateUtil.GetWindowRect(Hwnd);
            }

            return Rect.Empty;
        }

        /// <summary>
        /// 显示窗体
        /// </summary>
        public void Show()
        {
            // Show, Hide and SetTopMost act only when a handle exists; each one passes the cached
            // field after the Hwnd property has filled it.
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
            if (Hwnd != IntPtr.Zero)
            {
                // Makes the same native call, with the same argument, as Show.
                NativeMethods.ShowWindow(hwnd, 8);
            }
        }

        /// <summary>
        ///     设置内容
        /// </summary>
        /// <param name="content">内容.</param>
        public void SetContent(FrameworkElement content)
        {
            // The element becomes the border's content, which is also what the automation peer
            // reports as the toolbar's only child.
            toolBarBorder.Content = content;
        }

        /// <summary>
        ///     设置字体
        /// </summary>
        /// <param name="fontFamily">包含字体.</param>
        public void SetFontFamily(FontFamily fontFamily)
        {
            toolBarBorder.FontFamily = fontFamily;
        }
        #endregion

        #region IDispose Support

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops.
            if(disposed)
                return;

            if(disposing)
            {
                // Handlers are removed while toolBarBorder is still set, because UnregisterEvent
                // skips the border when it is null; nulling the border first would leave its
                // events pointing at this popup.
                UnregisterEvent();
                hwnd = IntPtr.Zero;
                if (toolBarBorder != null)
                {
                    toolBarBorder.Dispose();
                    toolBarBorder = null;
                    // Once Child is null, later Hwnd accesses find no child to look up and return
                    // the cached value, which is now zero.
                    Child = null;
                }
                automationPeer = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (toolBarBorder != null)
            {
                toolBarBorder.CaptionDrag -= toolBarBorder_CaptionDrag;
                toolBarBorder.Close -= toolBarBorder_Close;
            }
            // Setting the event to null drops every external subscriber at once.
            ClickedCloseButton = null;
        }

        #endregion
        static FloatingToolBarImpl()
        {
            // Caption defaults to an empty string, the same default the border uses.
            CaptionProperty = DependencyProperty.Register("Caption", typeof (string),
                                                          typeof (FloatingToolBarImpl),
                                                          new PropertyMetadata(string.Empty));

            // Overriding the default style key makes WPF look up a theme style keyed by this type
            // instead of the Popup style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (FloatingToolBarImpl),
                                                     new FrameworkPropertyMetadata(typeof (FloatingToolBarImpl)));
        }
    }
}
