/*
 * Embeds the native equation editor window in WPF through HwndHost. The constructor asks the app
 * proxy to create the view and keeps its handle, and BuildWindowCore hands that handle to WPF and
 * subscribes to per-frame rendering. Size changes only set a flag, and the next rendering frame
 * invalidates the native window and clears the flag, so a burst of resizes causes one repaint per
 * frame. Mouse activation and keyboard focus are routed so that the native view becomes the
 * focused main view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Runtime.InteropServices;

using Talretec.Controls.Native;

namespace EqEditor.View
{
    internal class EqEditorViewHost : HwndHost
    {
        private bool IsNeedUpdate { get; set; }

        private IntPtr nativeViewHandle = IntPtr.Zero;
        private bool disposed = false;

        public EqEditorViewHost()
        {
            if (EqEditorApp.Instance.AppProxy.CreateView())
            {
                // If creation fails, the handle stays zero and the rendering handler never
                // invalidates.
                nativeViewHandle = EqEditorApp.Instance.AppProxy.GetViewHandle();
            }
            this.SizeChanged += OnSizeChanged;

            IsNeedUpdate = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.SizeChanged -= this.OnSizeChanged;
            // The rendering handler is added in BuildWindowCore rather than the constructor, so it
            // is removed here alongside the size handler.
            CompositionTarget.Rendering -= this.OnCompositionTargetRendering;
        }


        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            EqEditorApp.Instance.AppProxy.SetFocusMainView();        
        }

        protected override System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            if (msg == (int)WM.MOUSEACTIVATE)
            {
                // A click on the window while it lacks focus takes WPF focus and marks the message
                // handled with a zero result instead of passing it on.
                if (NativeMethods.GetFocus() != this.Handle)
                {
                    this.Focus();

                    handled = true;
                    return IntPtr.Zero;
                }
            }

            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            CompositionTarget.Rendering += this.OnCompositionTargetRendering;
            return new HandleRef(this, nativeViewHandle);
        }

        /// <summary>
        /// Destroys nothing here; the native window is created through the app proxy, not by this
        /// host.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd) 
        {
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            IsNeedUpdate = true;
        }

        private void OnCompositionTargetRendering(object sender, System.EventArgs e)
        {
            if (nativeViewHandle != IntPtr.Zero)
            {
                if (IsNeedUpdate)
                {
                    // A null rectangle invalidates the whole client area, and false skips erasing
                    // the background.
                    NativeMethods.InvalidateRect(nativeViewHandle, IntPtr.Zero, false);
                    IsNeedUpdate = false;
                }
            }
        }
    }
}
