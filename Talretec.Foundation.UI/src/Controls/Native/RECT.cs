using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Win32 RECT (픽셀 좌표)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public static readonly RECT Empty = new RECT();

        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        /// <summary>
        /// Width and Height are negative when right &lt; left or bottom &lt; top. No normalization
        /// is done.
        /// </summary>
        public int Width { get { return right - left; } }

        public int Height { get { return bottom - top; } }
    }
}
