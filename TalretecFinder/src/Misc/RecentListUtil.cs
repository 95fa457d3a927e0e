using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace TalretecFinder.Misc
{
    /// <summary>
    /// Shows what the recent manager keeps in the view: the indexed folders in the folder list and
    /// the earlier search words in the search box's drop-down.
    /// </summary>
    static class RecentListUtil
    {
        /// <summary>
        /// Refills the folder list, most recent first, and sets the index and delete buttons to it.
        /// </summary>
        public static void LoadFolderList(TalretecFinderView view)
        {
            if (view == null || !(view.Find("IDC_FolderList", true) is List list))
                return;

            list.Clear();
            List<string> folderDirList = TalretecFinderApp.RecentManager.GetIndexedFolderDirList();
            if (folderDirList != null)
            {
                foreach (string folderDir in folderDirList)
                    list.Add(new Data(folderDir));
            }
            view.UpdateIndexButton();
            view.UpdateDeleteButton();
        }

        public static void LoadKeywordList(TalretecFinderView view)
        {
            if (view == null || !(view.Find("IDC_SearchCombo", true) is Combo combo))
                return;

            List<string> keywordList = TalretecFinderApp.RecentManager.GetSearchKeywordList();
            if (keywordList == null)
                return;
            for (int ii = 0; ii < keywordList.Count; ii++)
                combo.Insert(ii, new Data(keywordList[ii]));
        }
    }
}
