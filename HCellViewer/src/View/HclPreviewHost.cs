/*
 * Hosts a native preview window inside WPF through a preview proxy created from the frame proxy.
 * WPF calls BuildWindowCore to have the proxy create the native view under the parent window, and
 * calls DestroyWindowCore to unhook events and tear the proxy down. Size changes only raise a
 * flag, and the next rendering frame turns that flag into one invalidation of the native window.
 * Focus and scroll requests are forwarded to the proxy, with WPF scroll event types mapped to
 * native scroll command codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;

using Talretec.Controls;
using Talretec.Controls.Views;

using Ctrl = Talretec.Controls;
using HclAppModule;

namespace Hcl.View
{
    public sealed class HclPreviewHost : HwndHost, IHclPreviewSiteCli
    {
        /// <summary>
        /// Set by the first Dispose call, so later calls return before reaching the base class
        /// again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Native window handle returned by the proxy; it stays zero until BuildWindowCore runs,
        /// which stops the rendering handler from invalidating before the window exists.
        /// </summary>
        private IntPtr m_HclPreviewHandle = IntPtr.Zero;

        private HclPreviewProxy ViewProxy { get; set; }

        /// <summary>
        /// Set by every size change and cleared after the rendering handler invalidates, so several
        /// resizes within one frame produce a single repaint.
        /// </summary>
        private bool IsNeedUpdate { get; set; }
        public HclPreviewHost(HclFrameProxy frame)
        {
            ViewProxy = new HclPreviewProxy(frame);
            this.SizeChanged += this_SizeChanged;
            IsNeedUpdate = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            base.Dispose(disposing);

            disposed = true;
        }

        public void SetFocus()
        {
            // The proxy is nulled in DestroyView, so focus and scroll calls made after the window
            // is destroyed do nothing.
            if (ViewProxy != null)
                ViewProxy.SetFocus();
        }
        public void SetViewScroll(IHclViewScrollSiteCli viewScroll)
        {
            if (ViewProxy != null)
                ViewProxy.SetViewScroll(viewScroll);
        }

        public void OnScroll(bool isVert, int pos, ScrollEventType type)
        {
            // The converted command is passed third and the position second, the reverse of the
            // order this method receives them.
            if (ViewProxy != null)
                ViewProxy.OnScroll(isVert, pos, ConvertScrollCommandType(type));
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            m_HclPreviewHandle = ViewProxy.InitNativeView(hwndParent.Handle, 0, 0, this);
            // Subscribed only once the native handle exists; DestroyWindowCore removes it, since
            // the static Rendering event would otherwise keep this host referenced.
            System.Windows.Media.CompositionTarget.Rendering += CompositionTarget_Rendering;

            return new HandleRef(this, m_HclPreviewHandle);
        }

        private void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }


        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (m_HclPreviewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                // A null rectangle invalidates the whole client area, and false leaves the
                // background unerased.
                Talretec.Controls.Native.NativeMethods.InvalidateRect(m_HclPreviewHandle, IntPtr.Zero, false);
                IsNeedUpdate = false;
            }
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            this.SizeChanged -= this_SizeChanged;
            System.Windows.Media.CompositionTarget.Rendering -= CompositionTarget_Rendering;

            DestroyView();
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Whenever WPF gives this host keyboard focus, the proxy is told to focus the native
            // view.
            SetFocus();
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        private void DestroyView()
        {
            if (ViewProxy != null)
            {
                ViewProxy.Destroy();
                ViewProxy.Dispose();
                // Clearing the reference makes the null checks elsewhere skip the proxy and keeps
                // a second call from destroying it twice.
                ViewProxy = null;
            }
        }

        private int ConvertScrollCommandType(ScrollEventType eventType)
        {
            switch (eventType)
            {
                case ScrollEventType.EndScroll:
                    return (int)HCL_SCROLL_COMMAND.SB_ENDSCROLL;
                case ScrollEventType.First:
                    return (int)HCL_SCROLL_COMMAND.SB_TOP;
                case ScrollEventType.LargeDecrement:
                    return (int)HCL_SCROLL_COMMAND.SB_PAGEUP;
                case ScrollEventType.LargeIncrement:
                    return (int)HCL_SCROLL_COMMAND.SB_PAGEDOWN;
                case ScrollEventType.SmallDecrement:
                    return (int)HCL_SCROLL_COMMAND.SB_LINEUP;
                case ScrollEventType.SmallIncrement:
                    return (int)HCL_SCROLL_COMMAND.SB_LINEDOWN;
                case ScrollEventType.ThumbPosition:
                    return (int)HCL_SCROLL_COMMAND.SB_THUMBPOSITION;
                case ScrollEventType.ThumbTrack:
                    return (int)HCL_SCROLL_COMMAND.SB_THUMBTRACK;
            }

            // Any value not listed, such as ScrollEventType.Last, falls through to -1.
            return -1;
        }
    }
}
