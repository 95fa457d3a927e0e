/*
 * Embeds a native ruler window in WPF. The constructor creates it under the parent frame window,
 * optionally linked to a tab-button host, and hides it until BuildWindowCore shows it and
 * subscribes to per-frame rendering. Size changes go to the native ruler and set a flag that the
 * next rendering callback clears with one InvalidateRect, so several resizes within a frame cause
 * a single repaint. Dispose detaches both handlers and disposes the native wrapper.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;

using HwpAppModule;
using Talretec.Controls.Native;
using Talretec.Controls.Views;


namespace Hwp
{
    public sealed class HwpRulerHost : HwndHost
    {
        private bool disposed = false;

        public HwpRulerCli RulerCli { get; set; }
        public FrameWindow ParentWindow { get; set; }
        public bool IsVert { get; set; }

        /// <summary>
        /// Write-only; forwards straight to the native ruler.
        /// </summary>
        public bool Visible { set { RulerCli.SetVisible(value); } }

        IntPtr viewHandle = IntPtr.Zero;

        public HwpRulerHost(FrameWindow framewindow, bool isVert, HwpRulerTabButtonHost tabButtonHost = null)
        {
            this.ParentWindow = framewindow;
            this.RulerCli = new HwpRulerCli();
            this.IsVert = isVert;
            // The handle exists before WPF asks for it, so BuildWindowCore only has to show and
            // return it. Without a tab-button host, null is passed.
            this.viewHandle = RulerCli.Create(ParentWindow.GetWindowHandle(true), isVert, tabButtonHost != null ? tabButtonHost.RulerTabButtonCli : null);
            NativeMethods.ShowWindowAsync(viewHandle, SW.HIDE);
            SizeChanged += OnSizeChanged;
            this.IsNeedUpdate = false;
        }
        /// <summary>
        /// The disposed flag makes repeated calls return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                UnregisterEvent();
                RulerCli.Dispose();
                RulerCli = null;
                ParentWindow = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        void UnregisterEvent()
        {
            SizeChanged -= OnSizeChanged;
            CompositionTarget.Rendering -= OnCompositionTargetRendering;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
            RulerCli.OnResized((int)e.NewSize.Width, (int)e.NewSize.Height);
        }
        /// <summary>
        /// Set on resize and cleared after each invalidation.
        /// </summary>
        bool IsNeedUpdate { get; set; }
        private void OnCompositionTargetRendering(object sender, EventArgs e)
        {
            if (viewHandle != IntPtr.Zero && this.IsNeedUpdate)
            {
                NativeMethods.InvalidateRect(viewHandle, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        #region HwndHost members


        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            NativeMethods.ShowWindowAsync(viewHandle, SW.SHOW);
            CompositionTarget.Rendering += OnCompositionTargetRendering;
            return new HandleRef(this, viewHandle);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }
        #endregion
        /// <summary>
        /// A left click activates the frame window before the message is handled as usual.
        /// </summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)WM.LBUTTONDOWN)
            {
                ParentWindow.Activate();
                //포커스가 이전 뷰로 돌아가서 IME 언어가 바뀌는 경우가 있어서 추가하는 코드
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.IsMnemonicMode = false;
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }
    }
}
