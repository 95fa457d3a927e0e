using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Indexes the folders of the list, with progress.
    /// </summary>
    class IndexingActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            if (view == null)
                return false;

            view.Index(true);
            return true;
        }
    }
}
