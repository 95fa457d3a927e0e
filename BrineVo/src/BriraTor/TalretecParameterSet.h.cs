/*
 * Wraps a pointer to a native parameter set and forwards typed reads and writes of items, keyed by
 * id, to Module1 routines. Item ids are passed as uint and type codes as ushort. Both Dispose and
 * the finalizer reach ReleaseNative, which calls Release only while the stored pointer is
 * non-null.
 */
using System;
using System.Security.Permissions;
using AlbeNia;

namespace BriraTor
{
    public partial class TalretecParameterSet : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// The pointer is stored without a check. A null pointer makes ReleaseNative skip Release
        /// and makes Clone return false when this instance is the target.
        /// </summary>
        public unsafe TalretecParameterSet(CTalretecParameterSet* native)
        {
            m_Native = native;
        }

        ~TalretecParameterSet() { Dispose(false); }

        private void Destruct() { ReleaseNative(); }

        private unsafe void ReleaseNative()
        {
            if (m_Native != null) Release();
        }

        // MarshalByRefObject
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override object InitializeLifetimeService() { return null; }

        public unsafe int GetInt(int itemId)
        {
            return Module1.bcy(GetNative(), (uint)itemId);
        }
        public unsafe int GetUInt(int itemId)
        {
            // The cast wraps values above int.MaxValue, so 4294967295 is returned as -1.
            uint n = Module1.bcx(GetNative(), (uint)itemId); return (int)n;
        }
        public unsafe float GetFloat(int itemId)
        {
            return Module1.bcw(GetNative(), (uint)itemId);
        }
        public unsafe double GetDouble(int itemId)
        {
            return Module1.bcv(GetNative(), (uint)itemId);
        }


        public unsafe string GetString(int itemId)
        {
            ushort* pStr = Module1.bcu(GetNative(), (uint)itemId);
            if (pStr == null)
                return null;
            return MarshalUtil.ToNetString(pStr);
        }


        public unsafe int GetItemType(int itemId)
        {
            return Module1.bcr(GetNative(), (uint)itemId);
        }
        public unsafe IntPtr GetPointer(int itemId)
        {
            void* temp = Module1.bcq(GetNative(), (uint)itemId);
            return new IntPtr(temp);
        }
        /// <summary>
        /// Casting type to ushort keeps only the low 16 bits, so 0x18000 becomes 0x8000; the Def
        /// codes all fit. A negative itemId such as -1 becomes 4294967295.
        /// </summary>
        public unsafe void SetInt(int itemId, int type, int n)
        {
            Module1.bcp(GetNative(), (uint)itemId, (ushort)type, (int)n);
        }
        /// <summary>
        /// The int argument is reinterpreted as uint, so -1 is stored as 4294967295.
        /// </summary>
        public unsafe void SetUInt(int itemId, int type, int n)
        {
            Module1.bco(GetNative(), (uint)itemId, (ushort)type, (uint)n);
        }
        public unsafe void SetFloat(int itemId, int type, float n)
        {
            Module1.bcn(GetNative(), (uint)itemId, (ushort)type, n);
        }
        public unsafe void SetDouble(int itemId, int type, double n)
        {
            Module1.bcm(GetNative(), (uint)itemId, (ushort)type, n);
        }
        public unsafe void SetPointer(int itemId, int type, IntPtr p)
        {
            Module1.bck(GetNative(), (uint)itemId, (ushort)type, p.ToPointer());
        }

        /// <summary>
        /// Returns false for a null target or a target whose native pointer is null, and does so
        /// before any native call. Otherwise it returns true only when the native call returns
        /// exactly 1.
        /// </summary>
        public unsafe bool Clone(TalretecParameterSet newSet)
        {
            if (newSet == null)
                return false;

            CTalretecParameterSet* pNew = newSet.GetNative();
            if (pNew == null)
                return false;

            return Module1.bcj(this.GetNative(), pNew) == 1;
        }
        public unsafe CTalretecParameterSet* GetNative()
        {
            return m_Native;
        }

        /// <summary>
        /// Both branches end in ReleaseNative, because Destruct only forwards to it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destruct();
            }
            else
            {
                ReleaseNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe CTalretecParameterSet* m_Native;
        private static object thisLock = new object();
    }
}
