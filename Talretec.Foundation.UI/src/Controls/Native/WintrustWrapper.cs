/*
 * Checks whether a file is trusted by calling WinVerifyTrust from wintrust.dll with a file-info
 * structure, an action GUID and a data block, all marshalled into unmanaged memory.
 * WINTRUST_FILE_INFO and UnmanagedPointer own that memory and free it when disposed, and the
 * nested using blocks in WinVerifyTrust(string) keep it alive until the native call returns.
 * IsTrusted turns the returned code into a boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        public UInt32 cbStruct;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            // cbStruct holds the marshalled size of this structure.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            pcwszFilePath = fileName;

            // Passing Guid.Empty leaves pgKnownSubject zero, so no unmanaged memory is allocated
            // and Dispose frees nothing.
            if (subject != Guid.Empty)
            {
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            hFile = IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(pgKnownSubject);
            }
        }
    }

    /// <summary>
    /// Owns one unmanaged block and frees it with the allocator named by AllocMethod, either on
    /// Dispose or from the finalizer; the pointer is zeroed after freeing, so a second call frees
    /// nothing.
    /// </summary>
    sealed internal class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private AllocMethod m_meth;

        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            m_meth = method;
            m_ptr = ptr;
        }

        ~UnmanagedPointer()
        {
            this.Dispose(false);
        }

        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                if (m_meth == AllocMethod.HGlobal)
                {
                    Marshal.FreeHGlobal(m_ptr);
                }
                else if (m_meth == AllocMethod.CoTaskMem)
                {
                    Marshal.FreeCoTaskMem(m_ptr);
                }
                m_ptr = IntPtr.Zero;
            }

            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Yields the raw address, which is zero once the block has been freed.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }

    public static class WintrustWrapper
    {
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust")]
        static extern uint WinVerifyTrust(
            IntPtr hWnd,
            IntPtr pgActionID,
            IntPtr pWinTrustData
        );


        private static uint WinVerifyTrust(string fileName)
        {
            Guid action_id = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            uint result = 0;

            // The using blocks dispose in reverse order only after the call returns, so all three
            // unmanaged buffers stay valid for the whole WinVerifyTrust call.
            using (WINTRUST_FILE_INFO file_info = new WINTRUST_FILE_INFO(fileName, Guid.Empty))
            using (UnmanagedPointer guid_ptr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
            using (UnmanagedPointer wvt_ptr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
            {
                WINTRUST_DATA wvt_data = new WINTRUST_DATA(file_info);
                IntPtr pGuid = guid_ptr;
                IntPtr pWVTData = wvt_ptr;
                Marshal.StructureToPtr(action_id, pGuid, true);
                Marshal.StructureToPtr(wvt_data, pWVTData, true);

                // No window handle is passed.
                result = WinVerifyTrust(IntPtr.Zero, pGuid, pWVTData);
            }

            return result;
        }

        /// <summary>
        /// Only a zero result counts as trusted; every nonzero code gives false and the code itself
        /// is discarded.
        /// </summary>
        public static bool IsTrusted(string fileName)
        {
            return WinVerifyTrust(fileName) == 0;
        }
    }
}
