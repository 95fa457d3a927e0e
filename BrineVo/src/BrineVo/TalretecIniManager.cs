/*
 * Owns a 76-byte native INI manager and exposes its header, sections, ids and values through
 * index-based calls. Sections are addressed by secidx and entries within a section by idx. String
 * results come back as native pointers converted by MarshalUtil.ToNetString. Boolean results are
 * true only when the native call returns exactly 1. The modified flag is read with IsModified and
 * set with _SetModified.
 */
using System;

namespace BrineVo
{
    public partial class TalretecIniManager : IDisposable
    {
        private unsafe CTalretecIniManager* nativePointer;

        public unsafe TalretecIniManager()
        {
            CTalretecIniManager* memory = (CTalretecIniManager*)NativeMethods.@new(76u);
            CTalretecIniManager* created = null;
            bool constructed = false;
            try
            {
                if (memory != null)
                {
                    created = NativeMethods.IniManager_Construct(memory);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // Runs only when IniManager_Construct threw; the block is released with the
                    // same 76-byte size.
                    NativeMethods.delete(memory, 76u);
                }
            }
            nativePointer = created;
        }

        ~TalretecIniManager()
        {
            Dispose(false);
        }

        private unsafe void ReleaseNative()
        {
            CTalretecIniManager* manager = nativePointer;
            if (manager != null)
            {
                NativeMethods.IniManager_Destruct(manager);
                NativeMethods.delete(manager, 76u);
                // Nulling the field makes a second Dispose call skip the release.
                nativePointer = null;
            }
        }

        public bool SaveCfgToFile()
        {
            // Forwards null as the string argument of the other overload.
            return SaveCfgToFile((string)null);
        }

        public unsafe bool CheckHeaderInfo()
        {
            // Only a native 1 counts as true; 0 or any other value, such as 2, gives false.
            return NativeMethods.IniManager_CheckHeaderInfo(nativePointer) == 1;
        }

        public unsafe string GetHeaderInfo()
        {
            return AlbeNia.MarshalUtil.ToNetString(NativeMethods.IniManager_GetHeaderInfo(nativePointer));
        }

        public unsafe bool RemoveSection(int secidx)
        {
            return NativeMethods.IniManager_RemoveSection(nativePointer, secidx) == 1;
        }

        public unsafe void RemoveAllSecList()
        {
            NativeMethods.IniManager_RemoveAllSecList(nativePointer);
        }

        public unsafe string GetSectionName(int secidx)
        {
            return AlbeNia.MarshalUtil.ToNetString(NativeMethods.IniManager_GetSectionName(nativePointer, secidx));
        }

        /// <summary>
        /// No method here checks nativePointer, so after Dispose each call passes null to the
        /// native side.
        /// </summary>
        public unsafe int GetSecCount()
        {
            return NativeMethods.IniManager_GetSecCount(nativePointer);
        }

        public unsafe string GetIdStr(int secidx, int idx)
        {
            return AlbeNia.MarshalUtil.ToNetString(NativeMethods.IniManager_GetIdStr(nativePointer, secidx, idx));
        }

        public string GetValueStr(string wsecname, string wid)
        {
            // Both short overloads pass false as the third argument of the matching three-argument
            // overload.
            return GetValueStr(wsecname, wid, false);
        }

        public string GetValueStr(int secidx, string wid)
        {
            return GetValueStr(secidx, wid, false);
        }

        public unsafe string GetValueStr(int secidx, int idx)
        {
            return AlbeNia.MarshalUtil.ToNetString(NativeMethods.IniManager_GetValueStr(nativePointer, secidx, idx));
        }

        public unsafe bool RemoveId(int secidx, int idx)
        {
            return NativeMethods.IniManager_RemoveId(nativePointer, secidx, idx) == 1;
        }

        public unsafe bool RemoveAllId(int secidx)
        {
            return NativeMethods.IniManager_RemoveAllId(nativePointer, secidx) == 1;
        }

        public unsafe int GetIdCount(int secidx)
        {
            return NativeMethods.IniManager_GetIdCount(nativePointer, secidx);
        }

        public unsafe bool IsModified()
        {
            return NativeMethods.IniManager_IsModified(nativePointer) == 1;
        }

        public unsafe void _SetModified(bool bmodified)
        {
            // The bool is sent to native code as 1 or 0.
            NativeMethods.IniManager_SetModified(nativePointer, bmodified ? 1 : 0);
        }

        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The values are set explicitly so that each name keeps its integer code when cast to or
        /// from int.
        /// </summary>
        public enum Result : int
        {
            INI_SUCCESS = 0,
            INI_FAILURE = 1,
            INI_ERR_LOAD = 2,
            INI_ERR_FILE_OPEN = 3,
            INI_ERR_INVALID_HEADER = 4,
            INI_ERR_INVALID_FORMAT = 5,
        }
    }
}
