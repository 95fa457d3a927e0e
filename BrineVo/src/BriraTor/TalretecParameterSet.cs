using System;
using AlbeNia;

namespace BriraTor
{
    public partial class TalretecParameterSet
    {
        /// <summary>
        /// Creates an empty native set with the given set id. This object owns it.
        /// </summary>
        public unsafe TalretecParameterSet(int setId)
        {
            m_Native = Module1.ParameterSetCreate(setId);
        }

        /// <summary>
        /// Drops this object's reference to the native set.
        /// </summary>
        private unsafe void Release()
        {
            Module1.ParameterRelease(m_Native);
            m_Native = null;
        }

        /// <summary>
        /// Stores n as a signed 32-bit item (Def.PIT_I4).
        /// </summary>
        public void SetInt(int itemId, int n)
        {
            SetInt(itemId, Def.PIT_I4, n);
        }

        /// <summary>
        /// Stores n as an unsigned 32-bit item of the given type.
        /// </summary>
        public void SetUInt(int itemId, int type, uint n)
        {
            SetUInt(itemId, type, unchecked((int)n));
        }

        /// <summary>
        /// Stores n as an unsigned 32-bit item (ParameterType_UInt).
        /// </summary>
        public void SetUInt(int itemId, uint n)
        {
            SetUInt(itemId, (int)TalretecParameterType.ParameterType_UInt, unchecked((int)n));
        }

        public unsafe int GetSetID()
        {
            return Module1.ParameterSetGetId(GetNative());
        }

        public unsafe int GetItemCount()
        {
            return Module1.ParameterItemCount(GetNative());
        }

        public unsafe bool ItemExist(int itemId)
        {
            return Module1.ParameterItemExist(GetNative(), (uint)itemId);
        }

        public unsafe void RemoveItem(int itemId)
        {
            Module1.ParameterRemoveItem(GetNative(), (uint)itemId);
        }

        /// <summary>
        /// Removes every item and gives the set the new set id.
        /// </summary>
        public unsafe void RemoveAll(int setId)
        {
            Module1.ParameterSetRemoveAll(GetNative(), setId);
        }

        /// <summary>
        /// A null string is stored as a missing string, so GetString returns null for it.
        /// </summary>
        public unsafe void SetString(int itemId, string s)
        {
            fixed (char* p = s)
            {
                Module1.ParameterSetString(GetNative(), (uint)itemId, (ushort*)p);
            }
        }

        /// <summary>
        /// Returns null when the item is not a set. The returned object holds its own reference.
        /// </summary>
        public unsafe TalretecParameterSet GetItemSet(int itemId)
        {
            CTalretecParameterSet* p = (CTalretecParameterSet*)Module1.ParameterGetObject(GetNative(), (uint)itemId, Def.PIT_SET);
            return p == null ? null : new TalretecParameterSet(p);
        }

        /// <summary>
        /// Stores a copy of set; a null set removes the item.
        /// </summary>
        public unsafe void SetItemSet(int itemId, TalretecParameterSet set)
        {
            if (set == null)
                RemoveItem(itemId);
            else
                Module1.ParameterSetObject(GetNative(), (uint)itemId, Def.PIT_SET, set.GetNative());
        }

        public unsafe TalretecParameterArray GetItemArray(int itemId)
        {
            CTalretecParameterArray* p = (CTalretecParameterArray*)Module1.ParameterGetObject(GetNative(), (uint)itemId, Def.PIT_ARRAY);
            return p == null ? null : new TalretecParameterArray(p);
        }

        public unsafe void SetItemArray(int itemId, TalretecParameterArray array)
        {
            if (array == null)
                RemoveItem(itemId);
            else
                Module1.ParameterSetObject(GetNative(), (uint)itemId, Def.PIT_ARRAY, array.GetNative());
        }

        /// <summary>
        /// Copies every item of set into this one, over the items of the same id.
        /// </summary>
        public unsafe void Merge(TalretecParameterSet set)
        {
            if (set != null)
                Module1.ParameterSetMerge(GetNative(), set.GetNative());
        }
    }
}
