/*
 * Builds the font category lists of the font list setup dialog when it opens, and writes the
 * user's categories back on OK. OnInitDialog adds the built-in categories from string resources,
 * with only the first filled from the current frame's font list. It then reads the user's
 * categories from the recent-info ini data. AddCategory adds to categories, categoryNames and
 * orgCategoryIndex together, so one index names the same category in each of them. The category
 * combo and lists bind to categoryNames, and the buttons get their command handlers here.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Manager;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Hwp
{
    /// <summary>
    /// Filling and keeping the font categories: the built-in categories come first (all the engine's
    /// fonts under the first), then the user's own, which are kept in the recent-info file.
    /// </summary>
    internal sealed partial class FontListSetupDlg
    {
        /// <summary>
        /// LoadUserCategories and OnOK both find the stored categories by this group and element,
        /// so renaming either loses categories saved under the old names.
        /// </summary>
        private const string IniGroup = "FontListSetup";
        private const string IniElement = "Category";
        /// <summary>
        /// Joins the font names inside one stored value, so "A|B" reads back as the fonts A and B.
        /// </summary>
        private const char FontSeparator = '|';

        /// <summary>
        /// The order here sets the built-in categories' indices, and only the category of the first
        /// key gets the engine's fonts.
        /// </summary>
        private static readonly string[] DefaultCategoryKeys =
        {
            "IDS_CategoryAll", "IDS_CategoryHead", "IDS_CategoryBody",
            "IDS_CategoryDesign", "IDS_CategoryOffice", "IDS_CategorySystem",
        };

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // These are rebuilt on each init before any category is added, because AddCategory
            // writes to three of them.
            orgCategoryIndex = new Dictionary<string, int>();
            categories = new System.Collections.Generic.List<DataSource>();
            categoryNames = new DataSource(Engine);
            defaultCategoryNames = new List<string>();

            foreach (string key in DefaultCategoryKeys)
            {
                string name = Engine.StringManager.GetString(key);
                defaultCategoryNames.Add(name);
                AddCategory(name, key == DefaultCategoryKeys[0] ? GetEngineFontNames() : null);
            }
            // User categories come after the built-in ones, and a stored name equal to a built-in
            // name is dropped by AddCategory, so it cannot replace one.
            LoadUserCategories();

            // Any of these lookups may find nothing, and each step below runs only for a control
            // that was found.
            var orgCategoryCombo = Find("IDC_OrgCategoryCombo", true) as Combo;
            var orgList = Find("IDC_OrgFontList", true) as List;
            var curCategoryList = Find("IDC_CurCategoryList", true) as List;
            var curFontList = Find("IDC_CurFontList", true) as List;

            if (orgCategoryCombo != null)
            {
                orgCategoryCombo.ItemsSource = categoryNames;
                // Index 0 is the all-fonts category, which matches the LoadOrgList(orgList, 0)
                // call below.
                orgCategoryCombo.SelectedIndex = 0;
                orgCategoryCombo.Commanding += orgCategoryCombo_Commanding;
            }
            if (orgList != null)
            {
                LoadOrgList(orgList, 0);
                orgList.Commanding += orgFontList_Commanding;
            }
            if (curCategoryList != null)
            {
                curCategoryList.ItemsSource = categoryNames;
                curCategoryList.SelectedIndex = 0;
                curCategoryList.Commanding += curCategoryList_Commanding;
            }
            if (curFontList != null)
                curFontList.Commanding += curFontList_Commanding;

            HookButton("IDC_AddCategory", addCategoryBtn_Commanding);
            HookButton("IDC_EditCategory", editCategoryBtn_Commanding);
            HookButton("IDC_DeleteCategory", deleteCategoryBtn_Commanding);
            HookButton("IDC_DeleteFont", deleteFontBtn_Commanding);
            HookButton("IDC_Copy", copyBtn_Commanding);
            HookButton("IDC_CopyAll", copyAllBtn_Commanding);

            var copyWidget = Find("IDC_Copy", true) as Button;
            if (copyWidget != null)
                copyWidget.IsEnabled = false;
            // Runs once so that the current-category side matches the selection of index 0 set
            // above.
            if (curCategoryList != null)
                UpdateUiByCategorySelectChanged();
        }

        /// <summary>
        /// Keeps the user's categories (every category that is not built in) with their fonts.
        /// </summary>
        protected override void OnOK()
        {
            var iniManager = Engine.RecentManager.IniManager;
            string appName = HwpApp.PathManager.AppName;
            // Clearing first keeps deleted or renamed categories from staying in the file, and
            // each kept category is then written as one element.
            iniManager.Clear(appName, IniGroup, IniElement);
            string[] attrNames = { "name", "fonts" };
            foreach (DataSource category in categories)
            {
                if (!isUserCategory(category.Name))
                    continue;
                var fonts = new List<string>();
                foreach (Data font in category)
                    fonts.Add(font.Caption);
                // A category with no fonts is stored as "", which reads back as a single empty
                // name that AddCategory skips, so the category comes back empty.
                string[] values = { category.Name, string.Join(FontSeparator.ToString(), fonts) };
                iniManager.AddData(appName, IniGroup, IniElement, attrNames, values);
            }

            base.OnOK();
        }

        /// <summary>
        /// Shows the fonts of the category at index in the source list.
        /// </summary>
        private void LoadOrgList(List list, int index)
        {
            // An index outside the list leaves the list as it is.
            if (list == null || index < 0 || index >= categories.Count)
                return;
            AddFontList(list, categories, index);
        }

        private void HookButton(string id, EventHandler handler)
        {
            var button = Find(id, true) as Button;
            if (button != null)
                button.Commanding += handler;
        }

        private void AddCategory(string name, IEnumerable<string> fontNames)
        {
            // A duplicate name is ignored, so the first category with that name keeps its place.
            if (orgCategoryIndex.ContainsKey(name))
                return;
            DataSource category = new DataSource(Engine);
            category.Name = name;
            if (fontNames != null)
            {
                foreach (string fontName in fontNames)
                {
                    // Empty names, for example from a trailing separator, are skipped.
                    if (fontName.Length != 0)
                        category.Add(new FontData(fontName, null, 0, true, null));
                }
            }
            // The index is taken before the add, so it equals the category's position; after six
            // built-ins, the first user category gets 6.
            orgCategoryIndex.Add(name, categories.Count);
            categories.Add(category);
            categoryNames.Add(name);
        }

        private void LoadUserCategories()
        {
            var iniManager = Engine.RecentManager.IniManager;
            string appName = HwpApp.PathManager.AppName;
            int count = iniManager.GetElementCount(appName, IniGroup, IniElement);
            for (int i = 0; i < count; i++)
            {
                string name = iniManager.GetValue(appName, IniGroup, IniElement, i, "name");
                string fonts = iniManager.GetValue(appName, IniGroup, IniElement, i, "fonts");
                // Stored entries without a name are skipped, and missing fonts count as an empty
                // list.
                if (!string.IsNullOrEmpty(name))
                    AddCategory(name, (fonts ?? string.Empty).Split(FontSeparator));
            }
        }

        /// <summary>
        /// The face names of the current frame's font list (one a line).
        /// </summary>
        private static IEnumerable<string> GetEngineFontNames()
        {
            HwpViewerFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            // Without a current frame the all-fonts category stays empty.
            if (frame == null)
                return new string[0];
            IntPtr info = frame.GetFontListInfo();
            // The frame hands back a pointer to UTF-16 text, and a zero pointer gives no fonts.
            string text = info == IntPtr.Zero ? null : Marshal.PtrToStringUni(info);
            return string.IsNullOrEmpty(text) ? new string[0] : text.Split('\n');
        }
    }
}
