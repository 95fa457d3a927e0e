/*
 * Connects native module code to the managed runtime. It holds the module's startup and shutdown
 * state, a reference-counted global lock and a growable table of exit callbacks, and it reads
 * native words that store GCHandle values so native structures can reach managed objects. Exit
 * registration takes the lock, decodes the encoded table bounds, grows the table when it is full,
 * appends the callback and encodes the bounds again. Module load takes a reference inside a
 * constrained region and, on failure, releases it through Cleanup and rethrows with the stored
 * error message; DomainUnload does the matching release at most once. A long run of default site
 * handlers returns zero, false, null or zeroed structures, while the option methods forward to a
 * managed site object reached through a handle stored 40 bytes into the site.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using b;
using Talretec;
using Talretec.FrameSite;
using Talretec.Memory;
using Talretec.ResSite;
using Talretec.Type;
using msclr.interop.details;
using std;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address, so native code can hold
    /// pointers to them. This field is the encoded end of the app-domain exit table, one slot past
    /// the last registered callback, and it must go through DecodePointer before it is used.
    /// </summary>
    [FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitend_app_domain;

/// <summary>
/// Raw GCHandle value; GetLockHandle turns it back into a handle only when it is non-null, and
/// SetLockObject clears it before calling sk.
/// </summary>
[FixedAddressValueType]
internal static unsafe void* lockObjectHandle;

/// <summary>
/// Counts AddLockReference calls minus ReleaseLockReference calls. It is reset to 0 when a new lock
/// object is created, and reaching 0 on release calls sm.
/// </summary>
[FixedAddressValueType]
internal static int lockReferenceCount;

/// <summary>
/// Capacity of the app-domain exit table in 4-byte slots, not bytes. It starts at 32 to match the
/// initial 128-byte block.
/// </summary>
[FixedAddressValueType]
internal static uint __exit_list_size_app_domain;

/// <summary>
/// Encoded start of the app-domain exit table; it is stored only in EncodePointer form and is moved
/// when the table is reallocated.
/// </summary>
[FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitbegin_app_domain;

[FixedAddressValueType]
internal static Progress firstProgress;

/// <summary>
/// Set to 1 atomically by the first DomainUnload that runs teardown, so later unload events skip
/// it; ClearUninitializeStarted sets it back to 0.
/// </summary>
[FixedAddressValueType]
internal static int uninitializeStarted;

[FixedAddressValueType]
internal static Progress secondProgress;

/// <summary>
/// DomainUnload does nothing while this is 0.
/// </summary>
[FixedAddressValueType]
internal static int moduleInitialized;

[FixedAddressValueType]
internal static Progress thirdProgress;

[FixedAddressValueType]
internal static bool initializationFlag;

[FixedAddressValueType]
internal static Progress fourthProgress;

/// <summary>
/// Windows API that reverses EncodePointer; _atexit_helper calls it on both table bounds before
/// doing pointer arithmetic.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SecurityCritical]
[SuppressUnmanagedCodeSecurity]
public static extern unsafe void* DecodePointer([In] void* _Ptr);

/// <summary>
/// Windows API that transforms a pointer with a per-process value; the exit table bounds are kept
/// only in this form between calls.
/// </summary>
[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[SecurityCritical]
[SuppressUnmanagedCodeSecurity]
public static extern unsafe void* EncodePointer([In] void* _Ptr);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int InitializeSection(_RTL_CRITICAL_SECTION* section, uint spinCount, uint flags);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe CAtlComModule* ConstructAtlComModule(CAtlComModule* module);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void DestroyAtlComModule(CAtlComModule* module);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void TermAtlComModule(CAtlComModule* module);

/// <summary>
/// Thiscall entry, so wrapper is passed as the native this pointer ahead of the four remaining
/// arguments.
/// </summary>
[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe IResourceSite* GetResourceSite(ResourceSiteWrapper* wrapper, ushort* resModuleName, ushort* fileNameInDll, ushort* absolutePath, j* pathNameSite);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe ResourceSiteWrapper* CreateResourceSiteWrapper();

/// <summary>
/// Standard Windows conversion from UTF-16 to a code-page encoding; with a destination length of 0
/// it returns the byte count needed instead of writing.
/// </summary>
[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, ushort* wideText, int wideLength, sbyte* text, int length, sbyte* defaultChar, int* usedDefaultChar);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void free(void* memory);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int TalretecReleaseProcessObject(CTalretecStringW* name);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxQueryExceptionSize();

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* AllocateMemory(uint size);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int DestroyCursor(HICON__* cursor);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __CxxUnregisterExceptionObject(void* storage, int rethrow);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int flags, void* handler);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void TalretecPathToAbsolute(ushort* path, ushort* absolutePath, uint length);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void delete(void* memory, uint size);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* target);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe HICON__* LoadCursorW(HINSTANCE__* instance, ushort* cursorName);

/// <summary>
/// Native allocation used for the 4-byte wrapper blocks; callers check for a null result before
/// writing into the block.
/// </summary>
[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* @new(uint size);

/// <summary>
/// The ConstructString overloads are thiscall entries that build the string in place at target and
/// return target.
/// </summary>
[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe CTalretecStringW* ConstructString(CTalretecStringW* target, ushort* text);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe CTalretecStringW* ConstructString(CTalretecStringW* target, CTalretecStringW* source);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe CTalretecStringW* ConstructString(CTalretecStringW* target);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int CompareText(CTalretecStringW* target, ushort* text);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void DestroyString(CTalretecStringW* target);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void DeleteMemory(void* memory, uint size);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void DeleteMemory(void* memory);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* pointers);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void terminate();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_wait(uint timeout);

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_notify();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_unlock();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _Init_thread_lock();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* _getFiberPtrId();

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _cexit();

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void Sleep(uint milliseconds);

[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
[MethodImpl(MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void abort();

[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __security_init_cookie();

/// <summary>
/// The null check keeps a missing cursor from reaching DestroyCursor.
/// </summary>
internal static unsafe void DestroyCursorIfValid(HICON__* cursor)
{
    if (cursor != null)
        DestroyCursor(cursor);
}

internal static unsafe void RegisterExitHandler()
{
    // Passes the address of the static method mw to _atexit_m so it is recorded for exit time.
    _atexit_m((delegate*<void>)(&mw));
}

/// <summary>
/// Default site handlers: the empty ones accept and ignore every argument, and the ones with
/// results return zero, false or null, except SiteDefault18, which returns true.
/// </summary>
internal static unsafe void SiteDefault01(FrameworkSite* site, int value, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault02(FrameworkSite* site, int value)
{
}

internal static unsafe void SiteDefault03(FrameworkSite* site, int value, int value2, int value3, ulong style, HMENU__* menu)
{
}

/// <summary>
/// Overload of SiteDefault03 that takes a rectangle and context-menu data in place of three
/// integers; it is just as empty.
/// </summary>
internal static unsafe void SiteDefault03(FrameworkSite* site, int value, tagRECT rect, ulong style, HMENU__* menu, IContextMenuData* menuData)
{
}

internal static unsafe void SiteDefault04(FrameworkSite* site, int value, int value2, int value3, int value4, ulong style, HMENU__* menu)
{
}

internal static unsafe void SiteDefault05(FrameworkSite* site, CTalretecStringW* text, int value, int value2)
{
}

internal static unsafe void SiteDefault06(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault07(FrameworkSite* site)
{
}

internal static unsafe void SiteDefault08(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault09(FrameworkSite* site, CTalretecStringW* text, int value, int value2)
{
}

/// <summary>
/// The U1 marshalling returns the bool to native callers as a single byte.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault10(FrameworkSite* site, CTalretecStringW* text)
{
    return false;
}

internal static unsafe int SiteDefault11(FrameworkSite* site, CTalretecStringW* text)
{
    return 0;
}

internal static unsafe void SiteDefault12(FrameworkSite* site, CTalretecStringW* text, int value)
{
}

internal static unsafe void SiteDefault13(FrameworkSite* site, CTalretecStringW* text, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault14(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, CTalretecStringW* text3, CTalretecStringW* text4)
{
}

internal static unsafe void SiteDefault14(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, CTalretecStringW* text3, CTalretecStringW* text4, CTalretecStringW* text5)
{
}

internal static unsafe HWND__* SiteDefault15(FrameworkSite* site)
{
    return null;
}

internal static unsafe int SiteDefault16(FrameworkSite* site)
{
    return 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault17(FrameworkSite* site, int value)
{
    return false;
}

/// <summary>
/// The only default handler in this run that reports true.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault18(FrameworkSite* site)
{
    return true;
}

internal static unsafe void SiteDefault19(FrameworkSite* site)
{
}

internal static unsafe void SiteDefault20(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault21(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault22(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault23(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe void SiteDefault24(FrameworkSite* site, CTalretecStringW* text)
{
}

internal static unsafe uint SiteDefault25(FrameworkSite* site, CTalretecStringW* text)
{
    return 0u;
}

internal static unsafe uint SiteDefault26(FrameworkSite* site)
{
    return 0u;
}

/// <summary>
/// Writes into the caller's result buffer and returns that same pointer, the way native code
/// returns a struct through a hidden pointer; all four edges become 0.
/// </summary>
internal static unsafe FloatRect* SiteDefault27(FrameworkSite* site, FloatRect* result, CTalretecStringW* text)
{
    result->left = 0f;
    result->top = 0f;
    result->right = 0f;
    result->bottom = 0f;
    return result;
}

internal static unsafe FloatRect* SiteDefault28(FrameworkSite* site, FloatRect* result, CTalretecStringW* text)
{
    result->left = 0f;
    result->top = 0f;
    result->right = 0f;
    result->bottom = 0f;
    return result;
}

internal static unsafe FloatRect* SiteDefault29(FrameworkSite* site, FloatRect* result, CTalretecStringW* text)
{
    result->left = 0f;
    result->top = 0f;
    result->right = 0f;
    result->bottom = 0f;
    return result;
}

/// <summary>
/// Same caller-buffer pattern as the rectangle defaults, clearing all four corner values.
/// </summary>
internal static unsafe Corner* SiteDefault30(FrameworkSite* site, Corner* result, CTalretecStringW* text)
{
    result->topLeft = 0f;
    result->topRight = 0f;
    result->bottomRight = 0f;
    result->bottomLeft = 0f;
    return result;
}

internal static unsafe double SiteDefault31(FrameworkSite* site, CTalretecStringW* text)
{
    return 0.0;
}

internal static unsafe double SiteDefault32(FrameworkSite* site, CTalretecStringW* text)
{
    return 0.0;
}

/// <summary>
/// SiteDefault33 through SiteDefault40 share one signature and each returns 0 without touching its
/// arguments.
/// </summary>
internal static unsafe int SiteDefault33(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault34(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault35(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault36(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault37(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault38(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault39(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe int SiteDefault40(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value, HWND__* owner, int value2, CTalretecStringW* text3)
{
    return 0;
}

internal static unsafe void SiteDefault41(FrameworkSite* site, CTalretecStringW* text, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault42(FrameworkSite* site, CTalretecStringW* text, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault43(FrameworkSite* site, tagRECT* rect, CTalretecStringW* text, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault44(FrameworkSite* site, int value, int value2, CTalretecStringW* text, CTalretecStringW* text2, int value3)
{
}

internal static unsafe void SiteDefault45(FrameworkSite* site, tagRECT* rect, int value, CTalretecStringW* text, CTalretecStringW* text2, int value2)
{
}

internal static unsafe void SiteDefault46(FrameworkSite* site)
{
}

internal static unsafe void SiteDefault47(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2, int value)
{
}

/// <summary>
/// SiteDefault48 through SiteDefault50 ignore the progress site they are given and return false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault48(FrameworkSite* site, int value, CTalretecStringW* text, CTalretecStringW* text2, int value2, IProgressEngineSite* progressSite)
{
    return false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault49(FrameworkSite* site, int value, CTalretecStringW* text, CTalretecStringW* text2, int value2, IProgressEngineSite* progressSite)
{
    return false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault50(FrameworkSite* site, int value, CTalretecStringW* text, CTalretecStringW* text2, int value2, IProgressEngineSite* progressSite)
{
    return false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault51(FrameworkSite* site)
{
    return false;
}

internal static unsafe HWND__* SiteDefault52(FrameworkSite* site)
{
    return null;
}

internal static unsafe void SiteDefault53(FrameworkSite* site, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault54(FrameworkSite* site, [MarshalAs(UnmanagedType.U1)] bool flag)
{
    return false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault55(FrameworkSite* site)
{
    return false;
}

internal static unsafe void SiteDefault56(FrameworkSite* site)
{
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault57(FrameworkSite* site)
{
    return false;
}

internal static unsafe int SiteDefault58(FrameworkSite* site)
{
    return 0;
}

internal static unsafe void SiteDefault59(FrameworkSite* site, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

internal static unsafe void SiteDefault60(FrameworkSite* site, [MarshalAs(UnmanagedType.U1)] bool flag)
{
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault61(FrameworkSite* site)
{
    return false;
}

internal static unsafe void SiteDefault62(FrameworkSite* site)
{
}

internal static unsafe void SiteDefault63(FrameworkSite* site, int value)
{
}

internal static unsafe int SiteDefault64(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2)
{
    return 0;
}

internal static unsafe int SiteDefault65(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2)
{
    return 0;
}

internal static unsafe int SiteDefault66(FrameworkSite* site, CTalretecStringW* text, [MarshalAs(UnmanagedType.U1)] bool flag, [MarshalAs(UnmanagedType.U1)] bool flag2, [MarshalAs(UnmanagedType.U1)] bool flag3, [MarshalAs(UnmanagedType.U1)] bool flag4, [MarshalAs(UnmanagedType.U1)] bool flag5, [MarshalAs(UnmanagedType.U1)] bool flag6, CTalretecStringW* text2)
{
    return 0;
}

internal static unsafe int SiteDefault67(FrameworkSite* site, CTalretecStringW* text, bw* items, CTalretecStringW* text2)
{
    return 0;
}

internal static unsafe int SiteDefault68(FrameworkSite* site, CTalretecStringW* text)
{
    return 0;
}

internal static unsafe int SiteDefault69(FrameworkSite* site, CTalretecStringW* text)
{
    return 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault70(FrameworkSite* site, int value)
{
    return false;
}

internal static unsafe int SiteDefault71(FrameworkSite* site)
{
    return 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault72(FrameworkSite* site)
{
    return false;
}

internal static unsafe void SiteDefault73(FrameworkSite* site, CTalretecStringW* text, CTalretecStringW* text2)
{
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault74(FrameworkSite* site, int value, int value2, CTalretecStringW* text)
{
    return false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool SiteDefault75(FrameworkSite* site, HWND__* owner, tagMSG* message, int value)
{
    return false;
}

/// <summary>
/// Returns 0 when the managed site object is absent; otherwise it forwards the key to GetOption on
/// that object and returns its result.
/// </summary>
internal static unsafe int GetSiteOption(FrameworkSite* site, CTalretecStringW* key)
{
    // The 4-byte word 40 bytes into the native site holds the GCHandle of the managed site object.
    FrameworkSite* cliHandle = (FrameworkSite*)((nint)site + 40);
    // Handles a handle whose target is null; the handle is then resolved a second time for the
    // real call.
    if (GetFrameworkSiteCli((i*)cliHandle) == null)
    {
        return 0;
    }

    // The key is read as the wrapper's first field, a pointer to UTF-16 text, and copied into a
    // new managed string up to its terminating null.
    return GetFrameworkSiteCli((i*)((nint)cliHandle)).GetOption(new string((char*)*(ushort**)key));
}

/// <summary>
/// Unlike GetSiteOption there is no result to default, so the call is skipped silently when the
/// managed site object is absent.
/// </summary>
internal static unsafe void SetSiteOption(FrameworkSite* site, CTalretecStringW* key, int value)
{
    FrameworkSite* cliHandle = (FrameworkSite*)((nint)site + 40);
    if (GetFrameworkSiteCli((i*)cliHandle) != null)
    {
        GetFrameworkSiteCli((i*)((nint)cliHandle)).SetOption(new string((char*)*(ushort**)key), value);
    }
}

internal static unsafe void SetSiteOptionString(FrameworkSite* site, CTalretecStringW* key, CTalretecStringW* value)
{
    FrameworkSite* cliHandle = (FrameworkSite*)((nint)site + 40);
    if (GetFrameworkSiteCli((i*)cliHandle) != null)
    {
        // Both the key and the value are copied out of their native wrappers the same way before
        // SetOptionString is called.
        GetFrameworkSiteCli((i*)((nint)cliHandle)).SetOptionString(new string((char*)*(ushort**)key), new string((char*)*(ushort**)value));
    }
}

/// <summary>
/// Builds the wrapper in place: it allocates a 4-byte block, stores in it a GCHandle to a new
/// ManagerCli and writes the block's address into the wrapper's first word. Pointers and handles
/// are kept in 4-byte slots, so this layout matches a 32-bit process.
/// </summary>
internal static unsafe FrameworkSiteWrapper* ConstructFrameworkSiteWrapper(FrameworkSiteWrapper* wrapper)
{
    Manager* manager = (Manager*)@new(4u);
    bool constructed = false;
    Manager* result;
    try
    {
        // When @new returns null, the wrapper's first word ends up 0 and no managed object is
        // created.
        if (manager != null)
        {
            // A normal GCHandle keeps the ManagerCli alive until FreeManagerCli releases it.
            IntPtr value = (IntPtr)GCHandle.Alloc(new ManagerCli());
            *(int*)manager = (int)value.ToPointer();
            result = manager;
            constructed = true;
        }
        else
        {
            result = null;
            constructed = true;
        }
    }
    finally
    {
        // The flag is set on both normal paths, so the block is freed only when GCHandle.Alloc or
        // the ManagerCli constructor throws; the exception then keeps propagating.
        if (!constructed)
        {
            delete(manager, 4u);
        }
    }

    *(int*)wrapper = (int)result;
    // Returns the same pointer it was given, in the manner of a native constructor.
    return wrapper;
}

/// <summary>
/// Follows the wrapper's first word to the block holding the handle, resolves the ManagerCli and
/// forwards the four arguments; the returned pointer is cast to the site interface.
/// </summary>
internal static unsafe IFrameworkSite* GetWrappedFrameworkSite(FrameworkSiteWrapper* wrapper, ushort* resModuleName, ushort* fileNameInDll, ushort* absolutePath, j* pathNameSite)
{
    return (IFrameworkSite*)GetManagerCli((p*)*(int*)wrapper).GetFrameworkSite(resModuleName, fileNameInDll, absolutePath, pathNameSite);
}

/// <summary>
/// Reads the 32-bit handle value stored at root, converts it to a GCHandle and casts its target. A
/// zero word makes the conversion throw rather than return null.
/// </summary>
[SecuritySafeCritical]
internal static unsafe ManagerCli GetManagerCli(p* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    return (ManagerCli)handle.Target;
}

/// <summary>
/// Retargets the existing handle instead of allocating a new one, so the native word at root stays
/// the same.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe p* SetManagerCli(p* root, ManagerCli value)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Target = value;
    return root;
}

/// <summary>
/// After freeing, the slot is zeroed, so a later Get on it throws rather than reusing a released
/// handle.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void FreeManagerCli(p* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Free();
    *(int*)root = 0;
}

/// <summary>
/// A target of null comes back as null, which the option methods test for; a target of another type
/// makes the cast throw.
/// </summary>
[SecuritySafeCritical]
internal static unsafe FrameworkSiteCli GetFrameworkSiteCli(i* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    return (FrameworkSiteCli)handle.Target;
}

[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe i* SetFrameworkSiteCli(i* root, FrameworkSiteCli value)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Target = value;
    return root;
}

[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void FreeFrameworkSiteCli(i* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Free();
    *(int*)root = 0;
}

/// <summary>
/// Allocates a new handle to the same managed object, so target and source each own a handle and
/// each must be freed on its own; whatever target held before is overwritten without being freed.
/// </summary>
[SpecialName]
internal static unsafe i* CopyFrameworkSiteCli(i* target, i* source)
{
    IntPtr sourceHandle = new IntPtr(*(int*)source);
    GCHandle handle = (GCHandle)sourceHandle;
    *(int*)target = (int)((IntPtr)GCHandle.Alloc(handle.Target)).ToPointer();
    return target;
}

/// <summary>
/// Frees the memory whose address sits in the node's first word; the node itself is left in place.
/// </summary>
internal static unsafe void DeleteContextNode(q* node)
{
    DeleteMemory((void*)*(int*)node);
}

internal static unsafe void ReleaseMemoryHolder(m* holder)
{
    rp(holder);
}

internal static unsafe void* CreateFrameworkSiteWrapper()
{
    FrameworkSiteWrapper* wrapper = (FrameworkSiteWrapper*)@new(4u);
    bool constructed = false;
    FrameworkSiteWrapper* result;
    try
    {
        if (wrapper != null)
        {
            result = ConstructFrameworkSiteWrapper(wrapper);
            constructed = true;
        }
        else
        {
            result = null;
            constructed = true;
        }
    }
    finally
    {
        if (!constructed)
        {
            delete(wrapper, 4u);
        }
    }

    return result;
}

/// <summary>
/// The holder's first word points to a 12-byte block: a cursor handle at offset 0 and an ownership
/// byte at offset 8.
/// </summary>
internal static unsafe void DeleteCursorHolder(s* holder)
{
    m.n* cursorHolder = (m.n*)*(int*)holder;
    if (cursorHolder != null)
    {
        // The cursor is destroyed only when the ownership byte is non-zero and the handle is
        // non-null; the 12-byte block is freed either way.
        if (*(byte*)((nint)cursorHolder + 8) != 0)
        {
            HICON__* cursor = (HICON__*)*(int*)cursorHolder;
            if (cursor != null)
            {
                DestroyCursor(cursor);
            }
        }

        delete(cursorHolder, 12u);
    }
}

/// <summary>
/// Returning ValueType lets null stand for no stored handle; a stored handle comes back boxed.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe ValueType GetLockHandle()
{
    if (lockObjectHandle != null)
    {
        IntPtr value = new IntPtr(lockObjectHandle);
        return (ValueType)GCHandle.FromIntPtr(value);
    }

    return null;
}

/// <summary>
/// The stored handle value is cleared before the new object is passed to sk.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void SetLockObject(object value)
{
    lockObjectHandle = null;
    sk(value);
}

[SecurityCritical]
[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
internal static bool IsLockInitialized()
{
    return sl() != null;
}

/// <summary>
/// The first reference creates a fresh object and resets the count before incrementing. For
/// example, the first call takes the count from 0 to 1 and a second call takes it to 2.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static void AddLockReference()
{
    if (!IsLockInitialized())
    {
        SetLockObject(new object());
        lockReferenceCount = 0;
    }

    lockReferenceCount++;
}

/// <summary>
/// With two references taken, the second release brings the count to 0 and calls sm; further
/// releases drive it negative without calling sm again.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static void ReleaseLockReference()
{
    lockReferenceCount--;
    if (lockReferenceCount == 0)
    {
        sm();
    }
}

/// <summary>
/// Monitor.Enter throws on a null argument, which is why the Try variants check IsLockInitialized
/// first.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static void EnterLock()
{
    Monitor.Enter(sl());
}

[SecurityCritical]
[DebuggerStepThrough]
internal static void ExitLock()
{
    Monitor.Exit(sl());
}

/// <summary>
/// Returns whether the lock was actually entered, so a caller can skip the matching exit.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
[SecurityCritical]
[DebuggerStepThrough]
internal static bool TryEnterLock()
{
    bool result = false;
    if (IsLockInitialized())
    {
        EnterLock();
        result = true;
    }

    return result;
}

[return: MarshalAs(UnmanagedType.U1)]
[SecurityCritical]
[DebuggerStepThrough]
internal static bool TryExitLock()
{
    bool result = false;
    if (IsLockInitialized())
    {
        ExitLock();
        result = true;
    }

    return result;
}

/// <summary>
/// Takes a reference and then reports whether a lock object is present.
/// </summary>
[SecurityCritical]
[return: MarshalAs(UnmanagedType.U1)]
[DebuggerStepThrough]
internal static bool InitializeLock()
{
    AddLockReference();
    return IsLockInitialized();
}

[SecurityCritical]
[DebuggerStepThrough]
internal static void UninitializeLock()
{
    ReleaseLockReference();
}

/// <summary>
/// Appends func to the exit table whose capacity and encoded bounds are passed by pointer. It
/// returns 0 on success and -1 for a null func, a missing lock or a failed allocation.
/// </summary>
[SecurityCritical]
internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
{
    bool expected = true;
    delegate*<void> registered = null;
    // A null callback is rejected before any locking.
    if (func == null)
    {
        return -1;
    }

    // If no lock object exists, nothing is registered and the method returns -1.
    if (TryEnterLock() == expected)
    {
        try
        {
            // The bounds are decoded at the start of each call, because they are kept encoded
            // between calls.
            delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
            delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
            // Byte distance between the bounds; shifting right by 2 turns it into a slot count,
            // since each entry is 4 bytes.
            int usedBytes = (int)((nint)end - (nint)begin);
            // Grows only when the table is full. For example, with a capacity of 32 and 31 used,
            // 31 < 31 is false and the callback is appended; on the next call 31 < 32 triggers
            // growth.
            if ((*__pexit_list_size - 1) < (uint)(usedBytes >>> 2))
            {
                try
                {
                    // Growth roughly doubles the table but adds at most 2048 bytes. For example,
                    // 32 slots (128 bytes) become 256 bytes, and from 512 slots on each growth
                    // adds 2048 bytes.
                    uint currentBytes = *__pexit_list_size * 4;
                    uint growBytes = ((currentBytes < 2048) ? currentBytes : 2048u);
                    IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), (IntPtr)(nint)(currentBytes + growBytes));
                    // The block may move, so end is rebuilt from the new base plus the saved byte
                    // count before begin is replaced.
                    end = (delegate*<void>*)((nint)block.ToPointer() + usedBytes);
                    begin = (delegate*<void>*)block.ToPointer();
                    uint currentSize = *__pexit_list_size;
                    // Keeps the slot capacity in step with the byte growth: min(size, 512) slots
                    // equals min(4×size, 2048) bytes.
                    uint growSize = ((512 < currentSize) ? 512u : currentSize);
                    *__pexit_list_size = currentSize + growSize;
                }
                catch (OutOfMemoryException)
                {
                    // If the larger reallocation fails, it retries with just two more slots (8
                    // bytes). For example, a 1024-slot table becomes 1026.
                    IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), (IntPtr)(nint)(*__pexit_list_size * 4 + 8));
                    // Rebases end by its offset from the old begin, since usedBytes is not used on
                    // this path.
                    end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
                    begin = (delegate*<void>*)block.ToPointer();
                    *__pexit_list_size += 2u;
                }
            }

            *end = func;
            // Advances end by one 4-byte slot after the callback is stored.
            end = (delegate*<void>*)((nint)end + 4);
            // Marks success; it stays null if any allocation failure skipped the store.
            registered = func;
            *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
            *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
        }
        catch (OutOfMemoryException)
        {
        }
        finally
        {
            // Runs on every path, so the lock is released even when the retry allocation also
            // fails.
            TryExitLock();
        }

        // A non-null registered value means the callback was stored and the new bounds were
        // written back.
        if (registered != null)
        {
            return 0;
        }
    }

    return -1;
}

/// <summary>
/// Creates a 128-byte table, 32 slots of 4 bytes, storing the encoded address in jm and jq and 32
/// in jn. It returns 1 only when the lock is available and 0 otherwise.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe int _initatexit_m()
{
    bool expected = true;
    int result = 0;
    if (InitializeLock() == expected)
    {
        IntPtr intPtr = Marshal.AllocHGlobal(128);
        jm = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
        jq = jm;
        jn = 32u;
        result = 1;
    }

    return result;
}

/// <summary>
/// Same setup for the app-domain table: begin and end start equal, which means an empty list. It
/// returns 1 even when the lock is unavailable and the table is left unset.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe int _initatexit_app_domain()
{
    bool expected = true;
    if (InitializeLock() == expected)
    {
        IntPtr intPtr = Marshal.AllocHGlobal(128);
        __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
        __onexitend_app_domain = __onexitbegin_app_domain;
        __exit_list_size_app_domain = 32u;
    }

    return 1;
}

/// <summary>
/// Carries both the original load failure and the exception raised while cleaning up after it.
/// </summary>
internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
{
    throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
}

internal static void ThrowModuleLoadException(string errorMessage)
{
    throw new ModuleLoadException(errorMessage);
}

internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
{
    throw new ModuleLoadException(errorMessage, innerException);
}

/// <summary>
/// Registers the handler with ModuleUninitializer so it runs when the module is being unloaded.
/// </summary>
internal static void AddModuleUninitializerHandler(EventHandler handler)
{
    ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
}

/// <summary>
/// Reads the native GUID layout directly: a 4-byte value at offset 0, 2-byte values at offsets 4
/// and 6, and eight single bytes at offsets 8 to 15, in the machine's byte order.
/// </summary>
[SecuritySafeCritical]
internal static unsafe Guid ToGuid(_GUID* guid)
{
    Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
    return result;
}

/// <summary>
/// True only when __scrt_native_dllmain_reason is above 1, so the values 0 and 1 both give false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool __scrt_is_safe_for_managed_code()
{
    return __scrt_native_dllmain_reason > 1;
}

/// <summary>
/// Does no work beyond GC.KeepAlive on a constant and returns 0.
/// </summary>
[SecuritySafeCritical]
internal static unsafe int NoOpCallback(void* cookie)
{
    GC.KeepAlive(int.MaxValue);
    return 0;
}

[SecuritySafeCritical]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool NeedsInitialization()
{
    // True when td() holds and jx is false, or when te() holds, ke is false and native startup is
    // still in the uninitialized state.
    return (((td() && !jx) || (te() && !ke && (__scrt_current_native_startup_state == __scrt_native_startup_state.__scrt_uninitialized)))) ? true : false;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool GetInitializationFlag()
{
    return jv;
}

internal static void ClearModuleInitialized()
{
    moduleInitialized = 0;
}

internal static void ClearUninitializeStarted()
{
    uninitializeStarted = 0;
}

internal static void ClearInitializationFlag()
{
    initializationFlag = false;
}

internal static void ResetFourthProgress()
{
    fourthProgress = default(Progress);
}

internal static void ResetThirdProgress()
{
    thirdProgress = default(Progress);
}

internal static void ResetFirstProgress()
{
    firstProgress = default(Progress);
}

internal static void ResetSecondProgress()
{
    secondProgress = default(Progress);
}

/// <summary>
/// The message is recorded before th runs, so if th throws, this is the text the load failure
/// reports.
/// </summary>
[SecuritySafeCritical]
internal static unsafe void InitializeDefaultDomain(LanguageSupport* support)
{
    SetErrorMessage((bx*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    th();
}

/// <summary>
/// Same message-then-step pattern: the message is set first, and then DomainUnload is registered
/// for the unload event.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void InitializeUninitializer(LanguageSupport* support)
{
    SetErrorMessage((bx*)support, "The C++ module failed to load during registration for the unload events.\n");
    AddModuleUninitializerHandler(DomainUnload);
}

[SecurityCritical]
internal static void RunAppExitCallback()
{
    _app_exit_callback();
}

/// <summary>
/// Runs _exit_callback and clears jx. When kb is set it also runs the C runtime's _cexit, returns
/// native startup to the uninitialized state and clears kb. Then it clears ke and returns 0.
/// </summary>
[SecurityCritical]
internal static unsafe int NativeExitCallback(void* cookie)
{
    _exit_callback();
    jx = false;
    if (kb)
    {
        _cexit();
        __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
        kb = false;
    }

    ke = false;
    return 0;
}

/// <summary>
/// Teardown for an unload event. Interlocked.Exchange returns the old value, so only the first
/// caller after initialization sees 0 and proceeds.
/// </summary>
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[PrePrepareMethod]
internal static void DomainUnload(object sender, EventArgs e)
{
    if (moduleInitialized != 0 && Interlocked.Exchange(ref uninitializeStarted, 1) == 0)
    {
        // The reference count is decremented before the exit callback runs, and ty runs only when
        // this was the last reference. For example, with jy at 2 the count drops to 1 and ty is
        // skipped.
        bool lastReference = Interlocked.Decrement(ref jy) == 0;
        RunAppExitCallback();
        if (lastReference)
        {
            ty();
        }
    }
}

/// <summary>
/// Performs the same release as DomainUnload after a failed load.
/// </summary>
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[DebuggerStepThrough]
internal static unsafe void Cleanup(LanguageSupport* support, Exception innerException)
{
    try
    {
        bool lastReference = Interlocked.Decrement(ref jy) == 0;
        RunAppExitCallback();
        if (lastReference)
        {
            ty();
        }
    }
    catch (Exception nestedException)
    {
        // Any exception raised during cleanup is rethrown together with the original failure, so
        // neither is lost.
        ThrowNestedModuleLoadException(innerException, nestedException);
    }
}

/// <summary>
/// Gives the support structure a handle with a null target in its first word; SetErrorMessage and
/// GetErrorMessage depend on that handle existing.
/// </summary>
[SecurityCritical]
internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* support)
{
    AllocErrorMessage((bx*)support);
    return support;
}

[SecurityCritical]
internal static unsafe void DestroyLanguageSupport(LanguageSupport* support)
{
    FreeErrorMessage((bx*)support);
}

/// <summary>
/// Takes a module reference and runs tv. On failure it releases the reference only if it was taken,
/// then throws ModuleLoadException with whatever message was stored last.
/// </summary>
[SecurityCritical]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[DebuggerStepThrough]
internal static unsafe void InitializeLanguageSupport(LanguageSupport* support)
{
    bool referenceTaken = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
        SetErrorMessage((bx*)support, "The C++ module failed to load.\n");
        // The increment and the flag assignment sit in the finally of an empty try inside a
        // constrained region, so a thread abort cannot separate them, and Cleanup decrements only
        // when the increment really happened.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
        }
        finally
        {
            Interlocked.Increment(ref jy);
            referenceTaken = true;
        }

        tv(support);
    }
    catch (Exception innerException)
    {
        // Without a taken reference there is nothing to decrement, so cleanup is skipped.
        if (referenceTaken)
        {
            Cleanup(support, innerException);
        }

        // The message reported is the one set by the last step that began before the failure, not
        // necessarily the general text set above.
        ThrowModuleLoadException(GetErrorMessage((bx*)support), innerException);
    }
}

/// <summary>
/// Same handle-in-first-word pattern as the other getters, with the target cast to string.
/// </summary>
[SecuritySafeCritical]
internal static unsafe string GetErrorMessage(bx* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    return (string)handle.Target;
}

/// <summary>
/// Retargets the existing handle, so repeated calls replace the message without allocating new
/// handles.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe bx* SetErrorMessage(bx* root, string message)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Target = message;
    return root;
}

/// <summary>
/// Frees the handle and zeroes the word; any later Get or Set on this structure throws.
/// </summary>
[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe void FreeErrorMessage(bx* root)
{
    IntPtr target = new IntPtr(*(int*)root);
    GCHandle handle = (GCHandle)target;
    handle.Free();
    *(int*)root = 0;
}

/// <summary>
/// GCHandle.Alloc accepts null, so the handle exists before any message is assigned.
/// </summary>
[SecuritySafeCritical]
[DebuggerStepThrough]
internal static unsafe bx* AllocErrorMessage(bx* root)
{
    IntPtr value = (IntPtr)GCHandle.Alloc(null);
    *(int*)root = (int)value.ToPointer();
    return root;
}

/// <summary>
/// Returns the handle of the module that defines ThisModule.
/// </summary>
[DebuggerStepThrough]
internal static ModuleHandle GetThisModuleHandle()
{
    return typeof(ThisModule).Module.ModuleHandle;
}

[SecurityCritical]
[DebuggerStepThrough]
internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
{
    // The function pointer's value is used as a metadata token in this module; the resolved
    // method's native entry point is returned as a function pointer.
    IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer();
    return (delegate*<void*>)(void*)functionPointer;
}
}
