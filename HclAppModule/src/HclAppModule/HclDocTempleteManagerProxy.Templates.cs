/*
 * Exposes the native template manager's three lists as managed counts and strings: installed
 * templates arranged in groups, downloaded templates and launcher templates. The native pointer is
 * taken once in the constructor. Every accessor checks that pointer and answers 0, false or an
 * empty string when it is null. Each list is read as a count followed by per-item getters that
 * share a field selector argument. The download and launcher lists have Load methods that ask the
 * native manager to read them.
 */
using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The templates a new workbook can start from: the installed templates by group, the
    /// templates the user downloaded and the templates the launcher shows.
    /// </summary>
    public partial class HclDocTempleteManagerProxy
    {
        public unsafe HclDocTempleteManagerProxy()
        {
            // The pointer is fetched only here and kept in m_Native, so an instance built while
            // the app has no manager stays inert for its whole lifetime.
            m_Native = Module1.HclGetDocTempleteManager(Module1.HclGetApp());
        }

        static unsafe string Text(ushort* text)
        {
            // A null native string becomes "" rather than null, so callers of these getters never
            // need a null check on the result.
            return text != null ? Marshal.PtrToStringUni((IntPtr)text) : "";
        }

        // ---- installed templates, by group
        public unsafe int GetDocTempleteGroupCount()
        {
            return m_Native != null ? m_Native->GetGroupCount() : 0;
        }

        public unsafe string GetDocTempleteGroupName(int group)
        {
            return m_Native != null ? Text(m_Native->GetGroupName(group)) : "";
        }

        public unsafe int GetDocTempleteItemCount(int group)
        {
            return m_Native != null ? m_Native->GetItemCount(group) : 0;
        }

        public unsafe string GetDocTempleteItemName(int group, int item)
        {
            // The third argument picks the field of the item: 0 here, 1 for the path, 2 for the
            // author and 3 for the description, as the neighbouring getters pass.
            return m_Native != null ? Text(m_Native->GetItem(group, item, 0)) : "";
        }

        public unsafe string GetDocTempleteItemPath(int group, int item)
        {
            return m_Native != null ? Text(m_Native->GetItem(group, item, 1)) : "";
        }

        public unsafe string GetDocTemplateItemAuthor(int group, int item)
        {
            return m_Native != null ? Text(m_Native->GetItem(group, item, 2)) : "";
        }

        public unsafe string GetDocTempleteItemDescription(int group, int item)
        {
            return m_Native != null ? Text(m_Native->GetItem(group, item, 3)) : "";
        }

        // ---- downloaded templates
        /// <summary>Reads the downloaded templates; false when there are none.</summary>
        public unsafe bool LoadDownloadTemplete()
        {
            // The && short-circuit keeps the native call from running when m_Native is null, and
            // the method then gives false.
            return m_Native != null && m_Native->LoadDownload();
        }

        public unsafe int GetDownloadTempleteCount()
        {
            return m_Native != null ? m_Native->GetDownloadCount() : 0;
        }

        public unsafe string GetDownloadTempleteItemName(int item)
        {
            // Downloaded items take a single index with the same 0 to 3 field selector as the
            // grouped items.
            return m_Native != null ? Text(m_Native->GetDownload(item, 0)) : "";
        }

        public unsafe string GetDownloadTempleteItemPath(int item)
        {
            return m_Native != null ? Text(m_Native->GetDownload(item, 1)) : "";
        }

        public unsafe string GetDownloadTempleteItemAuthor(int item)
        {
            return m_Native != null ? Text(m_Native->GetDownload(item, 2)) : "";
        }

        public unsafe string GetDownloadTempleteItemDescription(int item)
        {
            return m_Native != null ? Text(m_Native->GetDownload(item, 3)) : "";
        }

        /// <summary>The picture the launcher shows for the template, at the size asked for.</summary>
        public unsafe string GetDownloadTempleteItemLauncherImagePath(int item, int width, int height)
        {
            return m_Native != null ? Text(m_Native->GetDownloadImagePath(item, width, height)) : "";
        }

        // ---- launcher templates
        public unsafe void LoadLauncherTemplete()
        {
            // Unlike LoadDownloadTemplete this gives no result, so GetLauncherTempleteItemCount is
            // the way to see what the list holds afterwards.
            if (m_Native != null)
                m_Native->LoadLauncher();
        }

        public unsafe int GetLauncherTempleteItemCount()
        {
            return m_Native != null ? m_Native->GetLauncherCount() : 0;
        }

        public unsafe string GetLauncherTempleteItemName(int item)
        {
            return m_Native != null ? Text(m_Native->GetLauncher(item, 0)) : "";
        }

        public unsafe string GetLauncherTempleteItemPath(int item)
        {
            return m_Native != null ? Text(m_Native->GetLauncher(item, 1)) : "";
        }

        public unsafe string GetLauncherTempleteItemDescription(int item)
        {
            // Passes field 3, as the other description getters do; the launcher list has no author
            // getter, so field 2 is not read here.
            return m_Native != null ? Text(m_Native->GetLauncher(item, 3)) : "";
        }

        public unsafe string GetLauncherTempleteItemImagePath(int item, int width, int height)
        {
            return m_Native != null ? Text(m_Native->GetLauncherImagePath(item, width, height)) : "";
        }
    }
}
