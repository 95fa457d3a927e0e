/*
 * Owns an 8-byte native block whose first int holds the head returned by SymbolMap_CreateHead.
 * User code tables are reached through GetAccessMgr(0), and the user-table methods do nothing when
 * that lookup gives null.
 */
using System;

namespace BrineVo
{
    public partial class SymbolCodeMapManagerProxy : IDisposable
    {
        private unsafe SymbolMapNative* map;

        public unsafe SymbolCodeMapManagerProxy()
        {
            SymbolMapNative* memory = (SymbolMapNative*)NativeMethods.@new(8u);
            SymbolMapNative* created = null;
            bool constructed = false;
            try
            {
                // Both ints are zeroed first, so SymbolMap_CreateHead reads cleared arguments from
                // the same block it then overwrites; the block itself becomes the map pointer, not
                // a constructor return.
                if (memory != null)
                {
                    *(int*)memory = 0;
                    *((int*)memory + 1) = 0;
                    *(int*)memory = NativeMethods.SymbolMap_CreateHead((MapInitArgs*)memory);
                    created = memory;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    // Reached only when SymbolMap_CreateHead threw; the block is freed and map is
                    // never assigned.
                    NativeMethods.delete(memory, 8u);
                }
            }
            map = created;
        }

        ~SymbolCodeMapManagerProxy()
        {
            Dispose(false);
        }

        public unsafe bool GetUnicodeCharacter(int type, int hexValue, string buf)
        {
            GetAccessMgr(type);
            return false;
        }

        public void SetSurrogateEnabled(bool isEnabled)
        {
            // The setting goes through a static native call and does not use map.
            NativeMethods.SymbolCodeMap_SetSurrogateEnabled(isEnabled);
        }

        public unsafe void RemoveUserCodeTable(int tableIndex)
        {
            // Index 0 selects the manager that is treated as a UserCodeMapManager; SaveUserCodeMap
            // uses the same lookup.
            TalretecOfficeUtil.UserCodeMapManager* manager = (TalretecOfficeUtil.UserCodeMapManager*)GetAccessMgr(0);
            if (manager != null)
            {
                NativeMethods.UserCodeMapManager_RemoveUserCodeTable(manager, tableIndex);
            }
        }

        public unsafe void SaveUserCodeMap()
        {
            TalretecOfficeUtil.UserCodeMapManager* manager = (TalretecOfficeUtil.UserCodeMapManager*)GetAccessMgr(0);
            if (manager != null)
            {
                NativeMethods.UserCodeMapManager_SaveUserCodeMap(manager);
            }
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
    }
}
