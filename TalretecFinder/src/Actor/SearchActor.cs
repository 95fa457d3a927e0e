using System.Collections.Generic;
using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Searches the index for the keyword of the search box. A folder of the list that is not
    /// indexed yet is indexed first (after asking), and the search runs when that ends.
    /// </summary>
    class SearchActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            if (view == null)
                return false;

            view.IsSearching = true;
            List<string> folderDirList = TalretecFinderApp.RecentManager.GetIndexedFolderDirList();
            if (folderDirList != null &&
                folderDirList.Exists(folderDir => !TalretecFinderApp.Instance.FinderManagerProxy.IsIndexedFolder(folderDir)))
            {
                view.Index(false);
                return true;
            }

            view.ShowSearchData();
            return true;
        }
    }
}
