using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Interop;
using HwordAppModule;

namespace Hword
{
    /// <summary>
    /// Hosts the engine's document view window inside WPF; the engine view is made in the
    /// constructor and handed to WPF in BuildWindowCore.
    /// </summary>
    public sealed class HwordViewHost : HwndHost
    {
        bool disposed = false;

        public HwordViewHost(HwordAppView appView, HwordFrame frame, HwordDocProxy doc)
        {
            AppView = appView;
            Frame = frame;
            ViewProxy = new HwordViewProxy(frame.FrameProxy, doc);
            ViewProxy.SetViewSite(appView);
            ViewHandle = ViewProxy.GetWindowHandle();
        }

        public HwordAppView AppView { get; private set; }

        public HwordFrame Frame { get; private set; }

        public HwordViewProxy ViewProxy { get; private set; }

        /// <summary>
        /// The engine view's window, as the engine is told of it when a document view opens.
        /// </summary>
        public IntPtr ViewHandle { get; private set; }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            return new HandleRef(this, ViewHandle);
        }

        /// <summary>
        /// Left empty: the engine view is released through ViewProxy.Dispose.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            // Makes this view the frame's active view, so later commands reach this document.
            if (Frame != null && Frame.FrameView != null)
                Frame.FrameView.ActiveView = AppView;
        }

        public void OnScroll(int bar, int command, int pos)
        {
            if (ViewProxy != null)
                ViewProxy.OnScroll(bar, command, pos);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (ViewProxy != null)
                {
                    ViewProxy.Dispose();
                    ViewProxy = null;
                }

                Frame = null;
                AppView = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }
    }
}
