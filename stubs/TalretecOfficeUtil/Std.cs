// Stand-in for the native C++ standard-library types of the office utility engine
// (TalretecOfficeUtil): a wide string laid out as the wrappers read it (buffer pointer at 0,
// capacity at +20; under 8 units the text sits inline) and a vector of such strings.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace std
{
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public unsafe struct WideString
    {
        [FieldOffset(0)] public ushort* _Ptr;
        [FieldOffset(16)] public int _Mysize;
        [FieldOffset(20)] public int _Myres;
    }

    /// <summary>
    /// The wrappers allocate 12 zeroed bytes for it; the first 8 hold the handle of the list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public unsafe struct StringVector
    {
        public IntPtr _List;

        public static List<string> Items(StringVector* v)
        {
            return v->_List == IntPtr.Zero ? new List<string>() : new List<string>((List<string>)GCHandle.FromIntPtr(v->_List).Target);
        }

        public static void Destroy(StringVector* v)
        {
            if (v->_List != IntPtr.Zero)
                GCHandle.FromIntPtr(v->_List).Free();
            v->_List = IntPtr.Zero;
        }
    }
}
