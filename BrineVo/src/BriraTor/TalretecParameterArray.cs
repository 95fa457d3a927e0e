/*
 * Holds one native parameter array through m_Native and forwards each read and write to Module1,
 * passing the index as uint and the item type as ushort. The pointer comes either from
 * ParameterArrayCreate or from the caller, and in both cases this object releases it through
 * ParameterRelease in Dispose or the finalizer. Nested sets are read and written through the
 * generic object calls with Def.PIT_SET.
 */
using System;
using System.Security.Permissions;
using AlbeNia;

namespace BriraTor
{
    /// <summary>
    /// An indexed list of parameter items. Setting an item at or past the count grows the array.
    /// </summary>
    public class TalretecParameterArray : MarshalByRefObject, IDisposable
    {
        public unsafe TalretecParameterArray(int count)
        {
            m_Native = Module1.ParameterArrayCreate(count);
        }

        /// <summary>
        /// Wraps an existing native array and releases it when disposed or finalized.
        /// </summary>
        public unsafe TalretecParameterArray(CTalretecParameterArray* native)
        {
            m_Native = native;
        }

        ~TalretecParameterArray() { Dispose(false); }

        // MarshalByRefObject
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// The pointer stays owned by this object and is null once Dispose has run, so it is only
        /// usable while this object is alive.
        /// </summary>
        public unsafe CTalretecParameterArray* GetNative()
        {
            return m_Native;
        }

        public unsafe int GetCount()
        {
            return Module1.ParameterArrayGetCount(m_Native);
        }

        public unsafe void SetCount(int count)
        {
            Module1.ParameterArraySetCount(m_Native, count);
        }

        public unsafe int GetInt(int index)
        {
            // A negative index is cast to uint, so -1 reaches the engine as 4294967295.
            return Module1.bcy(m_Native, (uint)index);
        }
        public unsafe int GetUInt(int index)
        {
            // The unsigned value is reinterpreted as int, so 0xFFFFFFFF comes back as -1.
            return (int)Module1.bcx(m_Native, (uint)index);
        }
        public unsafe float GetFloat(int index)
        {
            return Module1.bcw(m_Native, (uint)index);
        }
        public unsafe string GetString(int index)
        {
            return MarshalUtil.ToNetString(Module1.bcu(m_Native, (uint)index));
        }
        public unsafe void SetInt(int index, int type, int n)
        {
            Module1.bcp(m_Native, (uint)index, (ushort)type, n);
        }
        public unsafe void SetUInt(int index, int type, int n)
        {
            // n is reinterpreted as uint, so -1 is stored as 4294967295.
            Module1.bco(m_Native, (uint)index, (ushort)type, (uint)n);
        }
        public unsafe void SetFloat(int index, int type, float n)
        {
            Module1.bcn(m_Native, (uint)index, (ushort)type, n);
        }
        public unsafe void SetString(int index, string s)
        {
            // Pinning a null string gives a null pointer, which is what the engine receives when s
            // is null.
            fixed (char* p = s)
            {
                Module1.ParameterSetString(m_Native, (uint)index, (ushort*)p);
            }
        }

        public unsafe TalretecParameterSet GetItemSet(int index)
        {
            CTalretecParameterSet* p = (CTalretecParameterSet*)Module1.ParameterGetObject(m_Native, (uint)index, Def.PIT_SET);
            // A null result from the engine yields null rather than a wrapper around a null
            // pointer.
            return p == null ? null : new TalretecParameterSet(p);
        }

        /// <summary>
        /// Stores a copy of set at index.
        /// </summary>
        public unsafe void SetItemSet(int index, TalretecParameterSet set)
        {
            // A null set removes the item at index instead of storing anything.
            if (set == null)
                Module1.ParameterRemoveItem(m_Native, (uint)index);
            else
                Module1.ParameterSetObject(m_Native, (uint)index, Def.PIT_SET, set.GetNative());
        }

        /// <summary>
        /// Makes newArray a copy of this array. Returns false when newArray is null.
        /// </summary>
        public unsafe bool Clone(TalretecParameterArray newArray)
        {
            // Short-circuit evaluation keeps a null newArray from reaching the engine, and only a
            // native result of 1 counts as success.
            return newArray != null && Module1.ParameterCopy(m_Native, newArray.GetNative()) == 1;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            if (m_Native != null)
            {
                // This runs on both the Dispose and the finalizer paths, and clearing the pointer
                // makes any later call skip the release.
                Module1.ParameterRelease(m_Native);
                m_Native = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe CTalretecParameterArray* m_Native;
    }
}
