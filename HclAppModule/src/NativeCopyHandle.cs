/*
 * Four-byte native struct whose copy and destroy operations delegate to Module1.CopySiteHandle and
 * Module1.FreeSiteHandle. Both take pointers to the handle instances, so callers own that memory.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

//////////////////////////////////////////////////////////////////////
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal unsafe struct NativeCopyHandle
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeCopyHandle* self, NativeCopyHandle* other) { Module1.CopySiteHandle(self, other); }

    [SpecialName]
    public static unsafe void Destroy(NativeCopyHandle* self) { Module1.FreeSiteHandle(self); }
};
