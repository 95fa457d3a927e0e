using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Empties the index and builds it again from the folders of the list, with progress.
    /// </summary>
    class ReIndexingActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            if (view == null)
                return false;

            view.ShowProgressDlg(true);
            return true;
        }
    }
}
