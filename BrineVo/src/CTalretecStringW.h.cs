/*
 * Four-byte native string struct handled only through pointers; its two helpers forward copying
 * and releasing to Module1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[CLSCompliant(false)]
[NativeCppClass]
public struct CTalretecStringW
{
    public static unsafe void CopyFrom(CTalretecStringW* target, CTalretecStringW* source)
    {
        Module1.ckm(target, source);
    }

    public static unsafe void Release(CTalretecStringW* target)
    {
        Module1.cmg(target);
    }
}
