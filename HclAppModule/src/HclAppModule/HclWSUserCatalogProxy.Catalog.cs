using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The user catalog pane's view of the shapes the user keeps for reuse: its groups (name,
    /// thumbnail kind, first image number, whether expanded) and their items. The pane tells
    /// which panel it fills (its hash code) and reloads when the catalog changed.
    /// </summary>
    public partial class HclWSUserCatalogProxy
    {
        private unsafe IHclWSUserCatalogs* Native()
        {
            if (m_Native == null)
                m_Native = Module1.HclGetWSUserCatalogs(Module1.HclGetApp());
            return m_Native;
        }

        public unsafe bool IsUsable()
        {
            IHclWSUserCatalogs* native = Native();
            return native != null && native->IsUsable();
        }

        public unsafe void SetUserHashCode(int hashCode)
        {
            IHclWSUserCatalogs* native = Native();
            if (native != null)
                native->SetUserHashCode(hashCode);
        }

        /// <summary>Whether the panel set by SetUserHashCode has to be filled again.</summary>
        public unsafe bool IsReloadUserCatalog()
        {
            IHclWSUserCatalogs* native = Native();
            return native != null && native->IsReload();
        }

        public unsafe void ReloadComplete()
        {
            IHclWSUserCatalogs* native = Native();
            if (native != null)
                native->ReloadComplete();
        }

        /// <summary>Forgets the panel, so it is filled again when it is shown next.</summary>
        public unsafe void CategoryClear(int hashCode)
        {
            IHclWSUserCatalogs* native = Native();
            if (native != null)
                native->CategoryClear(hashCode);
        }

        /// <summary>The number of groups; without includeEmpty only the groups that hold items.</summary>
        public unsafe uint GetUserCatalogGroupCount(bool includeEmpty)
        {
            IHclWSUserCatalogs* native = Native();
            return native != null ? native->GetGroupCount(includeEmpty) : 0u;
        }

        public unsafe string GetUserCatalogGroupName(uint group)
        {
            IHclWSUserCatalogs* native = Native();
            ushort* name = native != null ? native->GetGroupName(group) : null;
            return name != null ? Marshal.PtrToStringUni((IntPtr)name) : "";
        }

        public unsafe uint GetUserCatalogItemCount(uint group)
        {
            IHclWSUserCatalogs* native = Native();
            return native != null ? native->GetItemCount(group) : 0u;
        }

        public unsafe string GetUserCatalogItemName(uint group, uint item)
        {
            IHclWSUserCatalogs* native = Native();
            ushort* name = native != null ? native->GetItemName(group, item) : null;
            return name != null ? Marshal.PtrToStringUni((IntPtr)name) : "";
        }

        /// <summary>The thumbnail kind of the group's items (UserCatalogListUpdater.Thumb_Type).</summary>
        public unsafe int GetUserCatalogThumbType(int group)
        {
            IHclWSUserCatalogs* native = Native();
            return native != null ? native->GetThumbType((uint)group) : 0;
        }

        /// <summary>The number of the group's first thumbnail image; item j has image start + j.</summary>
        public unsafe uint GetUserCatalogStartImageNo(uint group)
        {
            IHclWSUserCatalogs* native = Native();
            return native != null ? native->GetStartImageNo(group) : 0u;
        }

        public unsafe bool GetUserCatalogOpenStatus(uint group)
        {
            IHclWSUserCatalogs* native = Native();
            return native != null && native->GetOpenStatus(group);
        }

        public unsafe void SetUserCatalogOpenStatus(uint group, bool open)
        {
            IHclWSUserCatalogs* native = Native();
            if (native != null)
                native->SetOpenStatus(group, open);
        }
    }
}
