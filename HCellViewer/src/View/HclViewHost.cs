/*
 * Hosts a native view window in WPF for one view position of a document tab, created through a
 * view proxy that also receives this host as its site. BuildWindowCore has the proxy create the
 * window, reparents it, enables file dropping on the parent and starts a per-frame repaint check;
 * DestroyWindowCore removes the event hooks and tears the proxy down. WndProc keeps WPF focus in
 * step with native mouse and focus messages. The site members forward color, focus, scroll,
 * position and header-width requests to the proxy while it exists.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using Talretec.Controls;
using Talretec.Controls.Views;

using Ctrl = Talretec.Controls;
using HclAppModule;

namespace Hcl.View
{
    public sealed class HclViewHost : HwndHost, IHclViewSiteCli
    {
        /// <summary>
        /// Set by the first Dispose call so repeat calls return early.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Handle of the native view; SetViewPos replaces it, a managed dispose clears it, and the
        /// rendering handler skips invalidation while it is zero.
        /// </summary>
        private IntPtr m_HclViewHandle = IntPtr.Zero;
        /// <summary>
        /// Passed to the proxy as an int, both when the window is created and in SetViewPos.
        /// </summary>
        private DocumentTabItem.ViewPos m_ViewPos = DocumentTabItem.ViewPos.LeftTop;

        private HclViewProxy ViewProxy { get; set; }

        private bool IsNeedUpdate { get; set; }
        static HclViewHost()
        {
            // Ctrl+Tab and Tab continue past the host, while arrow keys do no WPF directional
            // navigation inside it.
            KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(HclViewHost), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(HclViewHost), new FrameworkPropertyMetadata(KeyboardNavigationMode.None));
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(HclViewHost), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
        }
        public HclViewHost(HclFrameProxy frame, DocumentTabItem.ViewPos viewPos)
        {
            ViewProxy = new HclViewProxy(frame, this);
            m_ViewPos = viewPos;
            this.SizeChanged += this_SizeChanged;
            IsNeedUpdate = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
                m_HclViewHandle = IntPtr.Zero;

            base.Dispose(disposing);

            disposed = true;
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            m_HclViewHandle = ViewProxy.InitNativeView((int)m_ViewPos, hwndParent.Handle, 0, 0);
            // The returned window is explicitly placed under the WPF parent window.
            Talretec.Controls.Native.NativeMethods.SetParent(m_HclViewHandle, hwndParent.Handle);

            // File drag-and-drop is enabled on the parent window rather than on the view handle.
            Talretec.Controls.Native.NativeMethods.DragAcceptFiles(hwndParent.Handle, true);

            System.Windows.Media.CompositionTarget.Rendering += CompositionTarget_Rendering;

            return new HandleRef(this, m_HclViewHandle);
        }
        private void this_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }


        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (m_HclViewHandle != IntPtr.Zero && IsNeedUpdate)
            {
                // A null rectangle invalidates the whole client area without erasing the
                // background; clearing the flag merges all resizes within one frame into one
                // repaint.
                Talretec.Controls.Native.NativeMethods.InvalidateRect(m_HclViewHandle, IntPtr.Zero, false);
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
            SetFocus();
        }
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // A left click moves WPF focus to the host when Win32 focus is on another window, and
            // a native focus message does the same when WPF does not yet see the host as focused;
            // OnGotKeyboardFocus then forwards focus to the proxy.
            if (msg == Talretec.Controls.Native.NativeConst.WM_LBUTTONDOWN)
            {
                if (Talretec.Controls.Native.NativeMethods.GetFocus() != this.Handle)
                {
                    this.Focus();
                }
            }
            else if ((msg == Talretec.Controls.Native.NativeConst.WM_SETFOCUS) && !this.IsFocused)
                this.Focus();

            // Message 522 is swallowed, marked handled and answered with zero, while the smart tag
            // manager reports scrolling as not valid; every other message reaches the base
            // handler.
            if (msg == 522 && !HclApp.ControlEngine.SmartTagManager.IsValidScroll())
            {
                handled = true;

                return IntPtr.Zero;
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        #region IHclViewSiteCli Members

        public void ChangeColorSkin()
        {
            if (ViewProxy != null)
            {
                ViewProxy.ChangeColorSkin();
            }
        }

        public void SetFocus()
        {
            if (ViewProxy != null)
                ViewProxy.SetFocus();
        }
        public void SetViewScroll(IHclViewScrollSiteCli viewScroll)
        {
            if (ViewProxy != null)
                ViewProxy.SetViewScroll(viewScroll);
        }
        public void SetViewPos(DocumentTabItem.ViewPos viewPos)
        {
            this.m_ViewPos = viewPos;
            if (ViewProxy != null)
                m_HclViewHandle = ViewProxy.SetNativeView((int)viewPos);
        }
        public void OnScroll(bool verticalOrientation, int commandType, int pos)
        {
            if (ViewProxy != null)
                ViewProxy.OnScroll(verticalOrientation, commandType, pos);
        }

        public int GetColHeaderWidth()
        {
            // Stays 0 once the proxy has been destroyed.
            int nWidth = 0;
            if (ViewProxy != null)
                nWidth = ViewProxy.GetColHeaderWidth();
            return nWidth;
        }
        #endregion

        private void DestroyView()
        {
            if (ViewProxy != null)
            {
                ViewProxy.Destroy();
                ViewProxy.Dispose();
                // Clearing the reference makes the null checks in the site members skip the proxy
                // and keeps a second call from destroying it twice.
                ViewProxy = null;
            }
        }
    }
}
