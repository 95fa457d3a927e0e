/*
 * Forwards search-history removal work to a native object obtained from RemoveSearchHistory_Create
 * in the constructor. Entries are registered through the Add overloads, and ExcuteRemoveHistorySet
 * hands the native form of a managed parameter set to the same object. Init, Cleanup and the Add
 * overloads do not check m_Native, so each passes whatever pointer the factory returned.
 */
using System;

namespace BrineVo
{
    public class RemoveSearchHistoryProxy : IDisposable
    {
        private unsafe TalretecOfficeUtil.RemoveSearchHistory* m_Native;

        public unsafe RemoveSearchHistoryProxy()
        {
            m_Native = NativeMethods.RemoveSearchHistory_Create();
        }

        public unsafe int Init(ushort* strWorkRegKey, HKEY__* hKeyRoot)
        {
            return NativeMethods.RemoveSearchHistory_Init(m_Native, strWorkRegKey, hKeyRoot);
        }

        public unsafe int Cleanup()
        {
            return NativeMethods.RemoveSearchHistory_Cleanup(m_Native);
        }

        /// <summary>
        /// This overload describes the entry by an INI file, a section and an item format.
        /// </summary>
        public unsafe int Add(uint nID, ushort* strName, int bNeedRestart, ushort* strIniPath, ushort* strSection, ushort* strItemFmt, int nCheck)
        {
            return NativeMethods.RemoveSearchHistory_Add(m_Native, nID, strName, bNeedRestart, strIniPath, strSection, strItemFmt, nCheck);
        }

        /// <summary>
        /// This overload describes the entry by a registry key under hKeyRoot instead of an INI
        /// file.
        /// </summary>
        public unsafe int Add(uint nID, ushort* strName, int bNeedRestart, ushort* strRegKey, HKEY__* hKeyRoot, ushort* strItemFmt, int nCheck)
        {
            return NativeMethods.RemoveSearchHistory_Add(m_Native, nID, strName, bNeedRestart, strRegKey, hKeyRoot, strItemFmt, nCheck);
        }

        public unsafe void ExcuteRemoveHistorySet(BriraTor.TalretecParameterSet set)
        {
            // A null set, or a set with no native counterpart, is skipped without any native call.
            if (set != null)
            {
                CTalretecParameterSet* nativeSet = set.GetNative();
                if (nativeSet != null)
                {
                    NativeMethods.RemoveSearchHistory_ExcuteRemoveHistorySet(m_Native, nativeSet);
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
