// Stand-in for the native equation engine's application object (CEqApp). The native object is a
// block whose only field holds a handle to the engine's plain state (EqAppState).
using System;

public struct CEqApp
{
    public IntPtr state;
}
