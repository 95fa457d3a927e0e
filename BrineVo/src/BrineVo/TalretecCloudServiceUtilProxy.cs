/*
 * Owns a native cloud service helper for one service type; it is created in the constructor and
 * deleted by NativeDispose on Dispose. The managed CloudServiceType is cast to the native enum, so
 * the two must share numeric values. Session and item calls pass straight through. Drive items
 * travel in VfsShellPidlProxy wrappers, which hand their raw pointer back for DeleteItem.
 */
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class TalretecCloudServiceUtilProxy : IDisposable
    {
        unsafe TalretecCloudServiceUtil* m_Native;

        public unsafe TalretecCloudServiceUtilProxy(CloudServiceType serviceType)
        {
            m_Native = TalretecCloudServiceUtil.CreateInstance((TalretecOfficeUtil.CloudServiceType)serviceType);
        }
        
        unsafe void NativeDispose()
        {
            if (m_Native != null)
            {
                TalretecCloudServiceUtil* native = m_Native;
                TalretecCloudServiceUtil.Delete(native);
                m_Native = null;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSessionValid()
        {
            return m_Native->IsSessionValid();
        }

        public unsafe void AbortCreateSession()
        {
            m_Native->AbortCreateSession();
        }

        public unsafe VfsShellPidlProxy GetDriveRootItem()
        {
            // The returned wrapper does not delete its pointer when it is disposed.
            return new VfsShellPidlProxy(m_Native->GetDriveRootItem());
        }

        public unsafe void Logout()
        {
            m_Native->Logout();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool DeleteItem(VfsShellPidlProxy pItem)
        {
            // pItem must not be null, because its raw pointer is read before the call.
            return m_Native->DeleteItem(pItem.GetNative());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindSession()
        {
            return m_Native->FindSession();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CreateSession()
        {
            return m_Native->CreateSession();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitProtocolModule()
        {
            return m_Native->InitProtocolModule();
        }

        public unsafe string GetAccountId()
        {
            return AlbeNia.MarshalUtil.ToNetString(m_Native->GetAccountId());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsExistItem(string path)
        {
            // Pins the string so its UTF-16 characters can be passed as a native ushort pointer.
            // That pointer is valid only inside the fixed block, so the native call must not keep
            // it.
            fixed (char* text = path)
            {
                return m_Native->IsExistItem((ushort*)text);
            }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            NativeDispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
