using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecFinder.Misc;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Removes the selected folders from the indexed folders; their entries leave the index at the
    /// next indexing.
    /// </summary>
    class DeleteDirActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            if (view == null || !(view.Find("IDC_FolderList", true) is List list) || list.SelectedIndexes.Count == 0)
                return false;

            // The names are taken before any is removed, since reloading the list clears the selection.
            List<string> folderDirs = new List<string>();
            foreach (int index in list.SelectedIndexes)
            {
                Data data = list.GetItemAt(index);
                if (data != null)
                    folderDirs.Add(data.ToString());
            }
            foreach (string folderDir in folderDirs)
                TalretecFinderApp.RecentManager.DeleteIndexedFolderDir(folderDir);

            RecentListUtil.LoadFolderList(view);
            return true;
        }
    }
}
