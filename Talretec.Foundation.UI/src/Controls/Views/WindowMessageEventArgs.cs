/*
 * Carries one window message: its handle, number, parameters and an integer result. Handled is
 * returned by reference, so a handler can set the flag in place. The constructor and SetHandled
 * copy the caller's bool rather than linking to it.
 */
using System;

namespace Talretec.Controls.Views
{
    public class WindowMessageEventArgs : EventArgs
    {
        public IntPtr Hwnd { get; private set; }
        public Int32 Msg { get; private set; }
        public IntPtr WParam { get; private set; }
        public IntPtr IParam { get; private set; }
        public Int32 Result;
        bool handled;
        public ref bool Handled { get { return ref handled; } }

        public void SetHandled(ref bool value)
        {
            handled = value;
        }

        public WindowMessageEventArgs(IntPtr hwnd, Int32 msg, IntPtr wParam, IntPtr lParam, ref bool value)
        {
            Hwnd = hwnd;
            Msg = msg;
            WParam = wParam;
            IParam = lParam;
            handled = value; 
        }
    }
}
