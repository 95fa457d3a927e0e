/*
 * Event data that pairs a fixed window handle with a Result flag that handlers may change.
 */
using System;

namespace Talretec.Controls.Views
{
    public class PostProcessInpuArgs : EventArgs
    {
        public IntPtr HWnd { get; private set; }
        public bool Result { get; set; }

        public PostProcessInpuArgs(IntPtr hWnd, bool result)
        {
            HWnd = hWnd;
            Result = result;
        }
    }
}
