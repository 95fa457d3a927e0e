/*
 * Converts native string and rectangle data, reached through raw pointers, into .NET strings and
 * WPF Rects by reading fixed byte offsets. Null character pointers become null strings, and the
 * string overloads read UTF-16 up to the first null character.
 */
using System;
using System.Runtime.InteropServices;

namespace AlbeNia
{
    public class MarshalUtil
    {
        static public unsafe String ToNetString(IntPtr intPtr)
        {
            std.WideString* pwchStr = (std.WideString*)(intPtr.ToPointer());

            ushort* pStr = (ushort*)pwchStr;
            // When the uint at byte offset 20 is at least 8, the first pointer-sized field is read
            // as the address of the characters; below 8, the characters are read starting at the
            // struct itself.
            if (8 <= *(uint*)((byte*)pwchStr + 20))
            {
                pStr = *(ushort**)pwchStr;
            }

            if (pStr == null)
            {
                return null;
            }

            IntPtr retVal = new IntPtr(pStr);
            String rstr = Marshal.PtrToStringUni(retVal);

            return rstr;
        }

        static public unsafe String ToNetString(CTalretecStringW* source)
        {
            ushort* pStr = *(ushort**)source;

            if (pStr == null)
            {
                return null;
            }

            IntPtr retVal = new IntPtr(pStr);
            String rstr = Marshal.PtrToStringUni(retVal);

            return rstr;
        }
        static public unsafe String ToNetString(ushort* source)
        {
            if (source == null)
            {
                return null;
            }
            IntPtr retVal = new IntPtr(source);
            String rstr = Marshal.PtrToStringUni(retVal);

            return rstr;
        }
        static public unsafe System.Windows.Rect ToSystemRect(tagRECT* rect)
        {
            int left = *(int*)rect;
            int top = *(int*)((byte*)rect + 4);
            // The ints at offsets 8 and 12 are turned into width and height by subtracting left
            // and top. For example, 10, 20, 110, 70 gives Rect(10, 20, 100, 50). A negative result
            // makes the Rect constructor throw.
            System.Windows.Rect rectSrc = new System.Windows.Rect(left, top, *(int*)((byte*)rect + 8) - left, *(int*)((byte*)rect + 12) - top);
            return rectSrc;
        }
    }
}
