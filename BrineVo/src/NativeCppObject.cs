/*
 * Four-byte native object struct handled through pointers; assignment and destruction are
 * forwarded to Module1 routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct NativeCppObject
{
    public static unsafe void AssignFrom(NativeCppObject* target, NativeCppObject* source)
    {
        Module1.bbd(target, source);
    }

    public static unsafe void Destroy(NativeCppObject* target)
    {
        Module1.bbc(target);
    }
}
