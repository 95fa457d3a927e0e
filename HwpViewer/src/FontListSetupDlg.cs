/*
 * Dialog for editing user font lists: named categories, each holding its own set of fonts.
 * categories holds one DataSource of font items per category. orgCategoryIndex maps each category
 * name to its position in categories. categoryNames holds the rows of the category list in display
 * order. Selecting a category rebinds the font list and enables or disables the edit, delete and
 * delete-font buttons. Add and edit open FontListAddEditDlg, and the copy buttons add fonts from
 * the source font list into the selected category while skipping captions it already holds.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Dlg;
using System;
using System.Collections.Generic;

namespace Hwp
{
    /// <summary>
    /// 사용자 글꼴 목록 설정
    /// </summary>
    internal sealed partial class FontListSetupDlg : ParameterSetDlg
    {
        /// <summary>
        /// These match the Win32 MessageBox values for a Yes/No prompt and for the Yes result,
        /// which WarningMessage takes and returns.
        /// </summary>
        private const int MB_YESNO = 4;
        private const int IDYES = 6;

        int oldLanguageIndex = -1;

        /// <summary>
        /// Invariant: every value is the current index of that category's DataSource in categories.
        /// New entries get the old Count, and RemoveOrgListIndex shifts later entries down when one
        /// is removed.
        /// </summary>
        Dictionary<String, int> orgCategoryIndex;
        System.Collections.Generic.List<Talretec.Controls.DataSource> categories;
        /// <summary>
        /// Rows are removed by the category list's SelectedIndex, so the order here has to match
        /// the rows of IDC_CurCategoryList.
        /// </summary>
        DataSource categoryNames;
        /// <summary>
        /// Copied into the add/edit dialog, so built-in names are rejected as duplicates.
        /// </summary>
        List<string> defaultCategoryNames;

        bool disposed;

        public FontListSetupDlg(Engine engine, string uxXmlPath = "")
            : base(engine, "common_fontlist_setup_dlg.xml")
        {
        }

        /// <summary>
        /// Each category's DataSource and the name source are disposed before being dropped; the
        /// disposed flag makes a second call do nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (orgCategoryIndex != null)
                {
                    orgCategoryIndex = null;
                }

                if (categories != null)
                {
                    foreach (var item in categories)
                    {
                        item.Dispose();
                    }

                    categories.Clear();
                    categories = null;
                }

                if (categoryNames != null)
                {
                    categoryNames.Dispose();
                    categoryNames = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// The index is a position in targetDataSource, not a row number. The selection is cleared
        /// before the new source is bound.
        /// </summary>
        private void AddFontList(List list, List<DataSource> targetDataSource, int index)
        {
            list.SelectedIndex = -1;
            list.ItemsSource = targetDataSource[index];
        }

        /// <summary>
        /// Returns false for the six built-in category names read from the string table, and true
        /// for any other name. Equals compares exactly, so the match is case-sensitive.
        /// </summary>
        private bool isUserCategory(string categoryName)
        {
            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryAll")))
            {
                return false;
            }

            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryHead")))
            {
                return false;
            }

            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryBody")))
            {
                return false;
            }

            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryDesign")))
            {
                return false;
            }

            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategoryOffice")))
            {
                return false;
            }

            if (true == categoryName.Equals(Engine.StringManager.GetString("IDS_CategorySystem")))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Edit and delete are enabled only for a selected user category. When a row is selected,
        /// the font list is rebound to that category and delete-font is disabled because the rebind
        /// cleared the font selection. With no row selected, the font list keeps its old source and
        /// delete-font keeps its state.
        /// </summary>
        private void UpdateUiByCategorySelectChanged()
        {
            var categoryList = Find("IDC_CurCategoryList", true) as List;
            var edit = Find("IDC_EditCategory", true) as Button;
            var delete = Find("IDC_DeleteCategory", true) as Button;
            var deleteFont = Find("IDC_DeleteFont", true) as Button;

            if (categoryList.SelectedItem != null && true == isUserCategory(categoryList.SelectedItem.Caption))
            {
                edit.IsEnabled = true;
                delete.IsEnabled = true;
            }
            else
            {
                edit.IsEnabled = false;
                delete.IsEnabled = false;
            }

            //글꼴 삭제 활성화 상태 갱신
            var curFontList = Find("IDC_CurFontList", true) as List;
            if (categoryList.SelectedItem != null)
            {
                // The caption must be a key in orgCategoryIndex; otherwise the dictionary lookup
                // throws.
                int index = orgCategoryIndex[categoryList.SelectedItem.Caption];
                AddFontList(curFontList, categories, index);
                deleteFont.IsEnabled = false;
            }
        }

        #region Event Handler

        /// <summary>
        /// 사용자 글꼴 목록 콤보에서 선택된 항목이 변경되었을 때 처리
        /// </summary>
        private void orgCategoryCombo_Commanding(object sender, EventArgs e)
        {
            // Reloads the source font list for the chosen combo position. Copy stays disabled
            // until orgFontList_Commanding sees a new selection.
            int selIndex = (sender as Combo).SelectedIndex;
            var copyWidget = Find("IDC_Copy", true) as Button;
            var orgList = Find("IDC_OrgFontList", true) as List;
            LoadOrgList(orgList, selIndex);
            copyWidget.IsEnabled = false;
        }

        /// <summary>
        /// 글꼴 추가 리스트에서 선택된 항목이 변경되었을 때 처리
        /// </summary>
        private void orgFontList_Commanding(object sender, EventArgs e)
        {
            // Copy is enabled exactly when the source list has a selection, that is, an index of 0
            // or more.
            var list = sender as List;
            var copyWidget = Find("IDC_Copy", true) as Button;
            if (list.SelectedIndex > -1)
            {
                copyWidget.IsEnabled = true;
            }
            else
            {
                copyWidget.IsEnabled = false;
            }
        }

        /// <summary>
        /// 글꼴 범주 리스트에서 선택된 항목이 변경되었을 때 처리
        /// </summary>
        private void curCategoryList_Commanding(object sender, EventArgs e)
        {
            UpdateUiByCategorySelectChanged();
        }

        /// <summary>
        /// 글꼴 목록에서 선택된 항목이 변경 되었을 때 처리
        /// </summary>
        private void curFontList_Commanding(object sender, EventArgs e)
        {
            // Delete-font follows the selection of the current font list in the same way.
            var list = sender as List;
            var deleteFont = Find("IDC_DeleteFont", true) as Button;
            if (list.SelectedIndex > -1)
            {
                deleteFont.IsEnabled = true;
            }
            else
            {
                deleteFont.IsEnabled = false;
            }
        }

        /// <summary>
        /// 글꼴 범주 추가 버튼 핸들러
        /// </summary>
        private void addCategoryBtn_Commanding(object sender, EventArgs e)
        {
            // On OK, the new empty category is appended. Its dictionary index is the Count before
            // the add, which equals its position in categories; with three categories the new one
            // gets index 3. The name is then appended, and the last row is selected, so the font
            // list shows the empty category.
            FontListAddEditDlg fontListAddEditDlg = new FontListAddEditDlg(Engine);
            SetFontListAddEditDlg(fontListAddEditDlg, true);

            var result = fontListAddEditDlg.ShowDialog();
            if (result == true)
            {
                DataSource newData = new DataSource(Engine);
                newData.Name = fontListAddEditDlg.NewCategory;
                orgCategoryIndex.Add(newData.Name, orgCategoryIndex.Count);
                categories.Add(newData);

                DataSource n = newData;
                n.RefCount++;

                categoryNames.Add(fontListAddEditDlg.NewCategory);

                var curCategories = Find("IDC_CurCategoryList", true) as List;
                if (curCategories != null)
                {
                    curCategories.SelectedIndex = curCategories.Count - 1;
                }

                UpdateUiByCategorySelectChanged();
            }
        }

        /// <summary>
        /// 글꼴 범주 편집 버튼 핸들러
        /// </summary>
        private void editCategoryBtn_Commanding(object sender, EventArgs e)
        {
            // The edited category is moved to the end rather than renamed in place. Its key is
            // removed, which shifts later indexes down, and it is taken out of both lists, renamed
            // and appended. The same DataSource is reused, so its fonts are kept. Example: A 0, B
            // 1, C 2 with B renamed to D gives A 0, C 1, D 2, and the last row is selected.
            FontListAddEditDlg fontListAddEditDlg = new FontListAddEditDlg(Engine);
            SetFontListAddEditDlg(fontListAddEditDlg, false);

            if (true == fontListAddEditDlg.ShowDialog())
            {
                var curCategories = Find("IDC_CurCategoryList", true) as List;
                if (curCategories == null)
                {
                    return;
                }

                // The index must be read before RemoveOrgListIndex deletes this key.
                var index = orgCategoryIndex[curCategories.SelectedItem.Caption];
                var data = categories[index];
                RemoveOrgListIndex(data.Name);
                categories.RemoveAt(index);
                categoryNames.RemoveAt(curCategories.SelectedIndex);
                data.Name = fontListAddEditDlg.NewCategory;
                orgCategoryIndex.Add(fontListAddEditDlg.NewCategory, orgCategoryIndex.Count);
                categories.Add(data);
                categoryNames.Add(fontListAddEditDlg.NewCategory);
                curCategories.SelectedIndex = curCategories.Count - 1;

                UpdateUiByCategorySelectChanged();
            }
        }

        /// <summary>
        /// 글꼴 범주 제거 버튼 핸들러
        /// </summary>
        private void deleteCategoryBtn_Commanding(object sender, EventArgs e)
        {
            // The clicked button's caption is used as the prompt title; only a Yes answer deletes.
            string msg = HwpApp.StringManager.GetString("IDS_DeleteFontListQuestion", true);
            string title = (sender as Button).Caption;

            int result = Engine.Framework.WarningMessage(msg, title, MB_YESNO);
            if (result == IDYES)
            {
                var curCategories = Find("IDC_CurCategoryList", true) as List;
                if (curCategories == null)
                {
                    return;
                }

                // The index is taken before the key is removed. The category's DataSource is then
                // disposed, because nothing else here keeps it.
                var index = orgCategoryIndex[curCategories.SelectedItem.Caption];

                RemoveOrgListIndex(curCategories.SelectedItem.Caption);
                categories[index].Dispose();
                categories.RemoveAt(index);
                int selectIndex = curCategories.SelectedIndex;
                categoryNames.RemoveAt(selectIndex);
                // The selection moves up one row; deleting row 3 selects row 2. Deleting row 0
                // keeps index 0, which is now the next category.
                curCategories.SelectedIndex = selectIndex > 0 ? selectIndex - 1 : selectIndex;

                UpdateUiByCategorySelectChanged();
            }
        }

        /// <summary>
        /// 글꼴 삭제 버튼 핸들러
        /// </summary>
        private void deleteFontBtn_Commanding(object sender, EventArgs e)
        {
            // For each selected font, entries in the selected category whose caption matches are
            // removed. Matching is by caption text, not by object.
            var curCategories = Find("IDC_CurCategoryList", true) as List;
            var index = orgCategoryIndex[curCategories.SelectedItem.Caption];

            var curFontList = Find("IDC_CurFontList", true) as List;
            var selectedItems = curFontList.SelectedItems;

            DataSource copyData = categories[index];

            for (int i = 0; i < selectedItems.Count; i++)
            {
                string findName = selectedItems[i].Caption;
                for (int j = 0; j < copyData.Count; j++)
                {
                    if (copyData.GetAt(j).Caption.Equals(findName))
                    {
                        categories[index].RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// 글꼴 복사
        /// </summary>
        private void copyBtn_Commanding(object sender, EventArgs e)
        {
            // Fonts already present by caption are skipped. For example, with A already in the
            // category, copying A and B adds only B. The flag is reset before continue, so each
            // selected font is checked on its own.
            var orgList = Find("IDC_OrgFontList", true) as List;
            var selectedItems = orgList.SelectedItems;

            var curCategories = Find("IDC_CurCategoryList", true) as List;
            var index = orgCategoryIndex[curCategories.SelectedItem.Caption];

            bool bAlreadyAdded = false;

            for (int i = 0; i < selectedItems.Count; i++)
            {
                FontData data = selectedItems[i] as FontData;
                for (int j = 0; j < categories[index].Count; j++)
                {
                    if (selectedItems[i].Caption.Equals(categories[index].GetAt(j).Caption))
                    {
                        bAlreadyAdded = true;
                        break;
                    }
                }

                if (bAlreadyAdded)
                {
                    bAlreadyAdded = false;
                    continue;
                }

                // A new FontData built from the source item's fields is added, not the selected
                // item itself.
                var image = data.Image;
                categories[index].Add(new FontData(data.Caption, image,
                    data.FontType, data.IsSafe, data.ThemeDesc));
            }
        }

        /// <summary>
        /// Same rule as copyBtn_Commanding, but applied to every item of the source list's
        /// ItemsSource rather than only to the selected ones; the count is read once before the
        /// loop.
        /// </summary>
        private void copyAllBtn_Commanding(object sender, EventArgs e)
        {
            var orgList = Find("IDC_OrgFontList", true) as List;
            var data = orgList.ItemsSource;

            var curCategories = Find("IDC_CurCategoryList", true) as List;
            var index = orgCategoryIndex[curCategories.SelectedItem.Caption];

            int sFontCount = data.Count;

            bool bAlreadyAdded = false;

            for (int iFont = 0; iFont < sFontCount; iFont++)
            {
                FontData fontData = data.GetAt(iFont) as FontData;
                for (int j = 0; j < categories[index].Count; j++)
                {
                    if (data.GetAt(iFont).Caption.Equals(categories[index].GetAt(j).Caption))
                    {
                        bAlreadyAdded = true;
                        break;
                    }
                }

                if (bAlreadyAdded)
                {
                    bAlreadyAdded = false;
                    continue;
                }

                var image = fontData.Image;
                categories[index].Add(new FontData(fontData.Caption, image,
                    fontData.FontType, fontData.IsSafe, fontData.ThemeDesc));
            }
        }

        #endregion

        #region Util
        // 글꼴 범주 이름 제거
        public void RemoveOrgListIndex(string name)
        {
            // Unknown names are ignored, so calling this twice for the same name does nothing the
            // second time.
            if (!orgCategoryIndex.ContainsKey(name))
            {
                return;
            }

            int targetIdx = orgCategoryIndex[name];
            orgCategoryIndex.Remove(name);
            // The keys are taken as a separate list first, so values can be reassigned while the
            // loop walks them.
            List<string> keys = new List<string>(orgCategoryIndex.Keys);

            for (int i = 0; i < orgCategoryIndex.Count; i++)
            {
                // After removal, entries past the removed position move down by one; for example,
                // with A 0, B 1, C 2, removing B gives C the index 1.
                if (targetIdx < orgCategoryIndex[keys[i]])
                {
                    orgCategoryIndex[keys[i]] = orgCategoryIndex[keys[i]] - 1;
                }
            }
        }

        // 글꼴 리스트 아이템 이미지의 Index를 반환.
        int GetImageIndex(byte fontType, bool isSafe = true)
        {
            int iFontType = Convert.ToInt32(fontType);

            int index = (iFontType & 8) == 8 ? 6 : ((iFontType & 4) == 4 ? (iFontType & 3) + 3 : iFontType & 3);
            index = isSafe ? index : index + 7;

            return index;
        }

        /// <summary>
        /// Prepares the add/edit dialog. Built-in and current names are copied in first, because
        /// the dialog's OnOK rejects any name found in those lists. In add mode, the suggested name
        /// is the user-category string plus " 1", " 2" and so on, stopping at the first number not
        /// already in the list. If numbers 1 and 2 are taken, number 3 is offered.
        /// </summary>
        private void SetFontListAddEditDlg(FontListAddEditDlg dlg, bool isAdd)
        {
            if (null == dlg)
            {
                return;
            }

            dlg.IsAddMode = isAdd;
            dlg.MsgBoxCaption = HwpApp.StringManager.GetString(isAdd ? "IDS_AddFontList" : "IDS_EditFontList");

            if (dlg.DefaultCategoryList != null)
            {
                dlg.DefaultCategoryList.Clear();
                foreach (string name in defaultCategoryNames)
                {
                    dlg.DefaultCategoryList.Add(name);
                }
            }

            var categorylist = Find("IDC_CurCategoryList", true) as List;
            if (dlg.CurCategoryList != null)
            {
                dlg.CurCategoryList.Clear();
                for (int i = 0; i < categorylist.Count; i++)
                {
                    dlg.CurCategoryList.Add(categorylist.GetItemAt(i).Caption);
                }
            }

            if (isAdd)
            {
                string str = "";
                int iNum = 1;
                do
                {
                    str = HwpApp.StringManager.GetString("IDS_CategoryUser") + String.Format(" {0}", iNum);
                    iNum++;
                } while (categorylist.GetFirstItemIndex(str) != -1);

                dlg.NewCategory = str;
            }
            else
            {
                // If no row is selected, NewCategory keeps the dialog's default empty string.
                if (null != categorylist.SelectedItem &&
                    null != categorylist.SelectedItem.Caption)
                {
                    dlg.NewCategory = categorylist.SelectedItem.Caption;
                }
            }
        }
        #endregion
    }
}
