/*
 * Four-byte native struct whose copy and destroy operations delegate to Module1.CopyEqEditHandle
 * and Module1.FreeEqEditHandle. Both take pointers to the handle instances, so callers own that
 * memory.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

//////////////////////////////////////////////////////////////////////
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal unsafe struct NativeSlotHandle
{
    [SpecialName]
    public static unsafe void CopyFrom(NativeSlotHandle* self, NativeSlotHandle* other) { Module1.CopyEqEditHandle(self, other); }

    [SpecialName]
    public static unsafe void Destroy(NativeSlotHandle* self) { Module1.FreeEqEditHandle(self); }
};
