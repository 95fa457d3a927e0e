/*
 * Resolves a method token to a callable function pointer through the module returned by cki().
 */
using System;

internal partial class Module1 : TalretecOfficeUtil.Natives
{
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        IntPtr funcPtr;
        // The token's pointer value is truncated to an int and resolved into a method handle.
        RuntimeMethodHandle handle = cki().ResolveMethodHandle((int)(void*)methodToken);
        funcPtr = handle.GetFunctionPointer();
        return (delegate*<void*>)funcPtr.ToPointer();
    }
}
