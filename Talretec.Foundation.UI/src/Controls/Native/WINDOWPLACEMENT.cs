/*
 * A sequential-layout copy of the Win32 WINDOWPLACEMENT structure for interop. Default returns an
 * instance whose Length is already set to the structure's marshaled size.
 */
using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Win32 WINDOWPLACEMENT (GetWindowPlacement)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        public int Length;
        public int Flags;
        public ShowCommands ShowCmd;
        public POINT MinPosition;
        public POINT MaxPosition;
        public RECT NormalPosition;

        /// <summary>
        /// Length가 채워진 값. GetWindowPlacement에 넘기기 전에 쓴다.
        /// </summary>
        public static WINDOWPLACEMENT Default
        {
            get
            {
                WINDOWPLACEMENT result = new WINDOWPLACEMENT();
                // Marshal.SizeOf gives the unmanaged size, which is the size Win32 expects in the
                // Length field.
                result.Length = Marshal.SizeOf(result);
                return result;
            }
        }
    }
}
