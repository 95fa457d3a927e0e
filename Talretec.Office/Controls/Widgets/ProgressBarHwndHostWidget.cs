using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Controls.Widgets
{
    // Inside the namespace, so that the framework's NativeMethods wins over the native
    // utility's global one.
    using Talretec.Controls.Native;

    /// <summary>
    /// The progress bar of a frame's status bar, as native child windows (a progress control and
    /// a text) in an HwndHostWidget, so that it repaints at once while the engine keeps the UI
    /// thread busy. A value from 0 to 100 shows the bar over the status bar, -1 shows it running
    /// without a value, and any other value takes it off (the frame's progress convention).
    /// </summary>
    public class ProgressBarHwndHostWidget : HwndHostWidget
    {
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int SS_LEFT = 0x0000;
        private const int SS_CENTERIMAGE = 0x0200;
        private const int SS_ENDELLIPSIS = 0x4000;
        private const int PBS_SMOOTH = 0x01;
        private const int PBS_MARQUEE = 0x08;
        private const int WM_USER = 0x0400;
        private const int PBM_SETPOS = WM_USER + 2;
        private const int PBM_SETRANGE32 = WM_USER + 6;
        private const int PBM_SETMARQUEE = WM_USER + 10;
        private const int ICC_PROGRESS_CLASS = 0x20;
        private const int RDW_INVALIDATE = 0x0001;
        private const int RDW_ALLCHILDREN = 0x0080;
        private const int RDW_UPDATENOW = 0x0100;
        private const int BarWidth = 200;
        private const int Gap = 6;

        private static readonly ConditionalWeakTable<FrameWindow, ProgressBarHwndHostWidget> s_Widgets = new ConditionalWeakTable<FrameWindow, ProgressBarHwndHostWidget>();
        private static bool s_CommonControlsInit;

        private FrameWindow frame;
        private IntPtr barHandle = IntPtr.Zero;
        private IntPtr textHandle = IntPtr.Zero;
        private bool isProgressEnabled;
        private bool isShown;
        private bool isMarquee;
        private bool disposed;

        public ProgressBarHwndHostWidget(Engine engine)
            : base(engine)
        {
            this.Height = AttrType.s_Fill;
            GetNativeImpl().SizeChanged += impl_SizeChanged;
        }

        #region Frame

        /// <summary>
        /// Gives the frame its status progress bar, hidden in its status bar; does nothing when the
        /// frame has one or the status bar already holds another view.
        /// </summary>
        public static void CreateStatusProgressBar(FrameWindow frame)
        {
            if (frame == null || frame.disposed)
            {
                return;
            }

            ProgressBarHwndHostWidget widget;
            if (s_Widgets.TryGetValue(frame, out widget) && widget.disposed == false)
            {
                return;
            }

            s_Widgets.Remove(frame);
            if (frame.StatusBarPanel == null || frame.StatusBarPanel.IsAttachTempView)
            {
                return;
            }

            widget = new ProgressBarHwndHostWidget(frame.Engine);
            widget.Id = frame.Id + "_StatusProgressBar";
            widget.ContainerType = ContainerType.StatusBar;
            widget.frame = frame;
            frame.AttachStatusProgressBar(widget);
            s_Widgets.Add(frame, widget);
        }

        /// <summary>
        /// Lets the frame's progress bar show progress (once the frame is on the screen) or stops
        /// it, taking the bar off the status bar.
        /// </summary>
        public static void EnableStatusProgressBar(FrameWindow frame, bool enable)
        {
            ProgressBarHwndHostWidget widget = GetWidget(frame);
            if (widget != null)
            {
                widget.RunOnUIThread(() => widget.SetEnabled(enable));
            }
        }

        /// <summary>
        /// The same as EnableStatusProgressBar.
        /// </summary>
        public static void SetProgressEnabled(FrameWindow frame, bool enable)
        {
            EnableStatusProgressBar(frame, enable);
        }

        /// <summary>
        /// Shows the progress value and text in the frame's status bar: 0 to 100 sets the bar, -1
        /// runs it without a value, anything else takes it off. Ignored while the bar is disabled.
        /// </summary>
        public static void ProgressStatus(FrameWindow frame, int value, string text)
        {
            ProgressBarHwndHostWidget widget = GetWidget(frame);
            if (widget != null)
            {
                widget.RunOnUIThread(() => widget.SetProgress(value, text));
            }
        }

        private static ProgressBarHwndHostWidget GetWidget(FrameWindow frame)
        {
            ProgressBarHwndHostWidget widget;
            if (frame == null || frame.disposed || s_Widgets.TryGetValue(frame, out widget) == false || widget.disposed)
            {
                return null;
            }
            return widget;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether ProgressStatus shows progress.
        /// </summary>
        public bool IsProgressEnabled
        {
            get { return this.isProgressEnabled; }
        }

        /// <summary>
        /// Whether the bar is shown over the status bar.
        /// </summary>
        public bool IsShown
        {
            get { return this.isShown; }
        }

        #endregion

        #region Methods

        public void SetEnabled(bool enable)
        {
            this.isProgressEnabled = enable;
            if (enable)
            {
                EnsureChildren();
                Layout();
            }
            else
            {
                Hide();
            }
        }

        public void SetProgress(int value, string text)
        {
            if (this.isProgressEnabled == false || this.disposed)
            {
                return;
            }

            if (value < -1 || value > 100)
            {
                Hide();
                return;
            }

            Show();
            EnsureChildren();
            if (this.barHandle != IntPtr.Zero)
            {
                SetMarquee(value == -1);
                if (value >= 0)
                {
                    NativeMethods.SendMessage(this.barHandle, PBM_SETPOS, (IntPtr)value, IntPtr.Zero);
                }
            }
            if (this.textHandle != IntPtr.Zero)
            {
                SetWindowText(this.textHandle, text ?? string.Empty);
            }
            Layout();
            if (this.Handle != IntPtr.Zero)
            {
                RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, RDW_INVALIDATE | RDW_ALLCHILDREN | RDW_UPDATENOW);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                GetNativeImpl().SizeChanged -= impl_SizeChanged;
                if (this.frame != null)
                {
                    if (this.frame.disposed == false && this.frame.StatusBarPanel != null && this.Parent == this.frame.StatusBarPanel)
                    {
                        this.frame.StatusBarPanel.RemoveTempView();
                    }
                    s_Widgets.Remove(this.frame);
                    this.frame = null;
                }
                // The child windows go with the host window the base destroys.
                this.barHandle = IntPtr.Zero;
                this.textHandle = IntPtr.Zero;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        /// <summary>
        /// Puts the bar over the status bar (the status bar panel shows a visible temporary view
        /// instead of its status bars).
        /// </summary>
        private void Show()
        {
            if (this.isShown || this.frame == null || this.frame.StatusBarPanel == null)
            {
                return;
            }
            StatusBarPanel panel = this.frame.StatusBarPanel;
            panel.RemoveTempView();
            GetNativeImpl().Visibility = System.Windows.Visibility.Visible;
            panel.AddTempView(this);
            this.isShown = true;
        }

        private void Hide()
        {
            if (this.isShown == false || this.frame == null || this.frame.StatusBarPanel == null)
            {
                return;
            }
            this.frame.StatusBarPanel.HideTempView();
            this.isShown = false;
        }

        private void EnsureChildren()
        {
            IntPtr host = this.Handle;
            if (host == IntPtr.Zero || this.barHandle != IntPtr.Zero)
            {
                return;
            }

            if (s_CommonControlsInit == false)
            {
                INITCOMMONCONTROLSEX icc = new INITCOMMONCONTROLSEX();
                icc.dwSize = Marshal.SizeOf(typeof(INITCOMMONCONTROLSEX));
                icc.dwICC = ICC_PROGRESS_CLASS;
                s_CommonControlsInit = InitCommonControlsEx(ref icc);
            }

            this.barHandle = CreateWindowEx(0, "msctls_progress32", string.Empty, WS_CHILD | WS_VISIBLE | PBS_SMOOTH, 0, 0, 0, 0, host, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            this.textHandle = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_VISIBLE | SS_LEFT | SS_CENTERIMAGE | SS_ENDELLIPSIS, 0, 0, 0, 0, host, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            if (this.barHandle != IntPtr.Zero)
            {
                NativeMethods.SendMessage(this.barHandle, PBM_SETRANGE32, IntPtr.Zero, (IntPtr)100);
            }
        }

        /// <summary>
        /// The bar takes the left part of the host window, the text the rest.
        /// </summary>
        private void Layout()
        {
            RECT client = RECT.Empty;
            if (this.Handle == IntPtr.Zero || NativeMethods.GetClientRect(this.Handle, ref client) == false)
            {
                return;
            }

            int width = client.right - client.left;
            int height = client.bottom - client.top;
            int barWidth = Math.Min(BarWidth, width / 2);
            if (this.barHandle != IntPtr.Zero)
            {
                NativeMethods.MoveWindow(this.barHandle, 0, 2, barWidth, Math.Max(0, height - 4), true);
            }
            if (this.textHandle != IntPtr.Zero)
            {
                NativeMethods.MoveWindow(this.textHandle, barWidth + Gap, 0, Math.Max(0, width - barWidth - Gap), height, true);
            }
        }

        private void SetMarquee(bool marquee)
        {
            if (this.isMarquee == marquee)
            {
                return;
            }

            int style = NativeMethods.GetWindowLong(this.barHandle, NativeMethods.GWL_STYLE);
            NativeMethods.SetWindowLong(this.barHandle, NativeMethods.GWL_STYLE, marquee ? style | PBS_MARQUEE : style & ~PBS_MARQUEE);
            NativeMethods.SendMessage(this.barHandle, PBM_SETMARQUEE, (IntPtr)(marquee ? 1 : 0), (IntPtr)30);
            this.isMarquee = marquee;
        }

        private void RunOnUIThread(Action action)
        {
            System.Windows.Threading.Dispatcher dispatcher = GetNativeImpl().Dispatcher;
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Layout();
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct INITCOMMONCONTROLSEX
        {
            public int dwSize;
            public int dwICC;
        }

        [DllImport("comctl32.dll")]
        private static extern bool InitCommonControlsEx(ref INITCOMMONCONTROLSEX icc);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, int dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetWindowText(IntPtr hWnd, string text);

        [DllImport("user32.dll")]
        private static extern bool RedrawWindow(IntPtr hWnd, IntPtr rcUpdate, IntPtr hrgnUpdate, int flags);

        #endregion
    }
}
