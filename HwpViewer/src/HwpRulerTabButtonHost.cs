/*
 * Embeds the native ruler tab-button window in WPF. It is created hidden under the parent frame
 * window in the constructor, then shown and hooked to per-frame rendering in BuildWindowCore.
 * Resizes go to the native control and mark it for one InvalidateRect on the next rendered frame.
 * Dispose unhooks both handlers and disposes the native wrapper.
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
    public sealed class HwpRulerTabButtonHost : HwndHost
    {
        private bool disposed = false;

        public FrameWindow ParentWindow { get; set; }

        /// <summary>
        /// HwpRulerHost passes this to its native ruler at creation, so this host must exist before
        /// a ruler that links to it.
        /// </summary>
        public HwpRulerTabButtonCli RulerTabButtonCli { get; set; }

        IntPtr viewHandle = IntPtr.Zero;

        public HwpRulerTabButtonHost(FrameWindow framewindow)
        {
            this.ParentWindow = framewindow;
            this.RulerTabButtonCli = new HwpRulerTabButtonCli();

            viewHandle = RulerTabButtonCli.Create(ParentWindow.GetWindowHandle(true));
            NativeMethods.ShowWindowAsync(viewHandle, SW.HIDE);
            SizeChanged += OnSizeChanged;
            this.IsNeedUpdate = false;
        }

        /// <summary>
        /// Set by OnSizeChanged and cleared once the repaint is requested.
        /// </summary>
        bool IsNeedUpdate { get; set; }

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
                RulerTabButtonCli.Dispose();
                RulerTabButtonCli = null;
                ParentWindow = null;
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            SizeChanged -= OnSizeChanged;
            CompositionTarget.Rendering -= OnCompositionTargetRendering;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
            RulerTabButtonCli.OnResized((int)e.NewSize.Width, (int)e.NewSize.Height);
        }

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
        /// A left click activates the parent frame window; unlike the ruler host, mnemonic mode is
        /// left as it is.
        /// </summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == (int)WM.LBUTTONDOWN)
            {
                ParentWindow.Activate();
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }
    }
}
