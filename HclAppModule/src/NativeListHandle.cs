/*
 * Four-byte native struct whose copy and destroy operations delegate to Module1.CopyViewHandle and
 * Module1.FreeViewHandle. Both take pointers to the handle instances, so callers own that memory.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

//////////////////////////////////////////////////////////////////////
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal unsafe struct NativeListHandle
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeListHandle* self, NativeListHandle* other) { Module1.CopyViewHandle(self, other); }

    [SpecialName]
    public static unsafe void Destroy(NativeListHandle* self) { Module1.FreeViewHandle(self); }
};
