/*
 * Reads and edits the clipart dialog's category and item lists through the engine's template state
 * for this manager's native object. Paths, section names and the category file name are set on
 * that state before LoadCategory, LoadItem or LoadDownloadContents fill the per-section lists,
 * which every getter then reads by section name. Lookups give -1 or an empty string for a section
 * that was not loaded or an index out of range. Edits replace entries in place because each entry
 * is an immutable KeyValuePair.
 */
using System;
using System.Collections.Generic;
using HwpEngineNative;

namespace HwpEngineWrapper
{
    // CHwpDrawTemplateMgr의 Wrapping Class: the categories and items of the clipart dialog.
    public partial class HwpDrawTemplateMgr
    {
        /// <summary>
        /// Frees both native blocks and nulls each pointer, so a second call does nothing; the
        /// download block is released with a fixed size of 12.
        /// </summary>
        unsafe private void ReleaseNative()
        {
            if (m_Native != null)
            {
                NativeHeap.Delete(m_Native);
                m_Native = null;
            }
            if (m_DownloadedItems != null)
            {
                HwpEngine.OperatorDelete(m_DownloadedItems, 12);
                m_DownloadedItems = null;
            }
        }

        /// <summary>
        /// Fetched from the engine on every access, and each setter below goes through it.
        /// </summary>
        unsafe TemplateState State
        {
            get { return HwpEngine.Template(GetNative()); }
        }

        public void SetPath(string sysPath, string userPath)
        {
            State.SysPath = sysPath;
            State.UserPath = userPath;
        }

        public void SetSectionName(string sysSection, string userSection)
        {
            State.SysSection = sysSection;
            State.UserSection = userSection;
        }

        public void SetCategoryIniName(string name)
        {
            State.CategoryIni = name;
        }

        unsafe public bool LoadCategory()
        {
            return HwpEngine.TemplateLoadCategory(GetNative());
        }

        unsafe public void SaveCategory()
        {
            HwpEngine.TemplateSaveCategory(GetNative());
        }

        unsafe public bool LoadItem(string category, int type)
        {
            return HwpEngine.TemplateLoadItem(GetNative(), category, type);
        }

        unsafe public void SaveItem(string category)
        {
            HwpEngine.TemplateSaveItem(GetNative(), category);
        }

        /// <summary>
        /// Loads the downloaded items of the download section set before; the section's items
        /// then answer GetItemIdCount and the like.
        /// </summary>
        unsafe public bool LoadDownloadContents()
        {
            // Fails without calling the engine when no download path was set or the download
            // section has no downloaded items.
            if (string.IsNullOrEmpty(m_DownloadPath) || !IsDownloadedItem(m_DownloadSectionName))
                return false;
            return HwpEngine.TemplateLoadDownload(GetNative(), m_DownloadPath, m_DownloadSectionName, m_DownloadCategoryType);
        }

        /// <summary>
        /// A null list means the section is not loaded; every category lookup below turns that into
        /// -1 or an empty string.
        /// </summary>
        unsafe List<KeyValuePair<string, string>> Categories(string section)
        {
            return HwpEngine.TemplateCategories(GetNative(), section);
        }

        unsafe List<KeyValuePair<string, string>> Items(string section)
        {
            return HwpEngine.TemplateItems(GetNative(), section);
        }

        /// <summary>
        /// -1 when the section was not loaded.
        /// </summary>
        public int GetCategoryIdCount(string section)
        {
            List<KeyValuePair<string, string>> list = Categories(section);
            return list == null ? -1 : list.Count;
        }

        public int GetCategorySecIndex(string section)
        {
            // Gives 0 for the system section and 1 for any other loaded section: with SysSection
            // "sys", "sys" gives 0, a loaded "user" gives 1, and an unloaded name gives -1.
            return Categories(section) == null ? -1 : (section == State.SysSection ? 0 : 1);
        }

        /// <summary>
        /// Adds an empty section, so categories can be added to it.
        /// </summary>
        public void AddCategorySection(string section)
        {
            // Leaves an existing section and its categories untouched.
            if (Categories(section) == null)
                State.Categories[section] = new List<KeyValuePair<string, string>>();
        }

        public string GetCategoryIdStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Categories(section);
            return list == null || index < 0 || index >= list.Count ? string.Empty : list[index].Key;
        }

        public string GetCategoryValueStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Categories(section);
            return list == null || index < 0 || index >= list.Count ? string.Empty : list[index].Value;
        }

        public string GetCategoryValueStr(string section, string category)
        {
            // Returns the value of the first category whose key matches; a missing category and an
            // unloaded section both give an empty string.
            List<KeyValuePair<string, string>> list = Categories(section);
            if (list != null)
                foreach (KeyValuePair<string, string> kv in list)
                    if (kv.Key == category)
                        return kv.Value;
            return string.Empty;
        }

        /// <summary>
        /// Adds the category, or gives an existing one its new folder.
        /// </summary>
        public void AddCategoryIdValueStr(string section, string category, string path)
        {
            // Makes sure the section exists before its list is fetched and searched. A repeated
            // category keeps its position: with [(A, x)], adding (A, y) gives [(A, y)], and adding
            // (B, z) then appends it.
            AddCategorySection(section);
            List<KeyValuePair<string, string>> list = Categories(section);
            int index = list.FindIndex(kv => kv.Key == category);
            if (index >= 0)
                list[index] = new KeyValuePair<string, string>(category, path);
            else
                list.Add(new KeyValuePair<string, string>(category, path));
        }

        public void RemoveCategoryId(string section, string category)
        {
            List<KeyValuePair<string, string>> list = Categories(section);
            // Removes every entry with that key, duplicates included; an unloaded section is left
            // alone.
            if (list != null)
                list.RemoveAll(kv => kv.Key == category);
        }

        public int GetItemIdCount(string section)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            return list == null ? -1 : list.Count;
        }

        public string GetItemIdStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            return list == null || index < 0 || index >= list.Count ? string.Empty : list[index].Key;
        }

        public string GetItemValueStr(string section, int index)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            return list == null || index < 0 || index >= list.Count ? string.Empty : list[index].Value;
        }

        public int GetItemIdIndex(string section, string keywords)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            // -1 covers both an unloaded section and a missing item.
            return list == null ? -1 : list.FindIndex(kv => kv.Key == keywords);
        }

        /// <summary>
        /// Renames an item; false when the section has no item with the current keywords.
        /// </summary>
        public bool SetItemIdStr(string section, string curKeywords, string newKeywords)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            int index = list == null ? -1 : list.FindIndex(kv => kv.Key == curKeywords);
            if (index < 0)
                return false;
            // Only the first match is renamed, and it keeps its value; KeyValuePair is immutable,
            // so the whole entry is replaced.
            list[index] = new KeyValuePair<string, string>(newKeywords, list[index].Value);
            return true;
        }

        public void RemoveItemId(string section, string keywords)
        {
            List<KeyValuePair<string, string>> list = Items(section);
            if (list != null)
                list.RemoveAll(kv => kv.Key == keywords);
        }

        /// <summary>
        /// The picture at path as a GDI bitmap the caller deletes; zero when it cannot be read.
        /// </summary>
        public static IntPtr GetHBitmap(IntPtr hwnd, string path)
        {
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                return IntPtr.Zero;
            try
            {
                // The bitmap is disposed after GetHbitmap, whose GDI handle stays valid on its
                // own. A file that cannot be read as an image raises ArgumentException and yields
                // zero, while other exceptions reach the caller.
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(path))
                    return bitmap.GetHbitmap();
            }
            catch (ArgumentException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
