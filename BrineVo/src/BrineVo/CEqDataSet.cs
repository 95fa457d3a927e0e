/*
 * Holds an untyped native pointer given at construction and returns it unchanged through
 * GetNative; because its lifetime service is null, a remoting proxy to it does not expire by
 * lease.
 */
using System;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class CEqDataSet : MarshalByRefObject
    {
        unsafe void* m_Native;

        unsafe public CEqDataSet(void* native)
        {
            m_Native = native;
        }
        unsafe public void* GetNative()
        {
            return m_Native;
        }
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }
    }
}
