using System.Windows.Forms;
using Talretec.Controls;
using TalretecFinder.Misc;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Adds a folder that the user picks to the indexed folders, at the top of the list; it is
    /// indexed at the next indexing or search.
    /// </summary>
    class AddDirActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.Description = TalretecFinderApp.StringManager.GetString("IDS_AddDir");
                if (dlg.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(dlg.SelectedPath))
                    return false;

                TalretecFinderApp.RecentManager.AddIndexedFolderDir(dlg.SelectedPath);
            }
            RecentListUtil.LoadFolderList(TalretecFinderApp.Instance.View);
            return true;
        }
    }
}
