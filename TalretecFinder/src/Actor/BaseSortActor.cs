using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Sorts the current result list by the column whose header caption is the command's caption
    /// (the sort menu items are captioned like the columns), as a click on that header does.
    /// </summary>
    class BaseSortActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            if (view == null || view.CurListView == null || args.Command == null)
                return false;

            view.SortHeaderColumn(args.Command.Caption);
            view.UpdateSortContextMenu();
            return true;
        }
    }
}
