using System;
using System.Runtime.InteropServices;
using msclr.interop;

/// <summary>
/// Frees its native buffer when disposed or finalized.
/// </summary>
internal class NativeBuffer : context_node_base, IDisposable
{
    /// <summary>
    /// Native allocation released through cmu on both the dispose and finalize paths.
    /// </summary>
    private unsafe sbyte* _ptr;

    private unsafe void FreeBuffer()
    {
        Module1.cmu((void*)_ptr);
    }

    /// <summary>
    /// Both branches end in the same cmu call, so disposing and finalizing free the buffer the same
    /// way.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing)
    {
        if (disposing)
        {
            Module1.cmu((void*)_ptr);
        }
        else
        {
            FreeBuffer();
        }
        _ptr = null;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~NativeBuffer() { Dispose(false); }
}

/// <summary>
/// This class handles the life span of a UTF-16 encoded string that is allocated on the
/// global heap. The string is freed when the instance is disposed or finalized.
/// </summary>
internal class UnmanagedUnicodeString : context_node_base, IDisposable
{
    /// <summary>
    /// HGlobal block owned by this instance. IntPtr.Zero means there is nothing left to free.
    /// </summary>
    private IntPtr _ip;

    /// <summary>
    /// Marshals the string _from_object from the CLR using the Marshal.StringToHGlobalUni
    /// marshaling method.  StringToHGlobalUni appends '\0' when marshaling a string from the
    /// CLR into a C++ style string.
    /// </summary>
    /// <param name="_to_object">Receives the null terminated UTF-16 encoded string.</param>
    /// <param name="_from_object">The variable that will give us information to marshal from
    /// </param>
    public unsafe UnmanagedUnicodeString(ushort** _to_object, string _from_object)
    {
        // A null string yields IntPtr.Zero, so the caller receives a null pointer and cleanup
        // frees nothing.
        _ip = Marshal.StringToHGlobalUni(_from_object);
        *_to_object = (ushort*)_ip.ToPointer();
    }

    private void Destruct()
    {
        Cleanup();
    }

    /// <summary>
    /// Resetting _ip makes repeated calls harmless, whether from Dispose, the finalizer or both.
    /// </summary>
    private void Cleanup()
    {
        if (_ip != IntPtr.Zero)
        {
            Marshal.FreeHGlobal(_ip);
            _ip = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Both paths free the same way because the block is unmanaged and can be freed from the
    /// finalizer thread.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Cleanup();
        }
        else
        {
            Cleanup();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~UnmanagedUnicodeString() { Destruct(); }
}
