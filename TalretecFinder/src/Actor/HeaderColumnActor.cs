using System.Collections.Generic;
using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Shows or hides a column of the current result list from the header menu (HeaderSize,
    /// HeaderType, HeaderDate, HeaderAuthor, HeaderDir). The name column always stays.
    /// </summary>
    class HeaderColumnActor : TalretecFinderActor
    {
        static readonly Dictionary<string, TalretecFinderView.ListViewHeader> s_Columns = new Dictionary<string, TalretecFinderView.ListViewHeader>
        {
            { "HeaderSize", TalretecFinderView.ListViewHeader.size },
            { "HeaderType", TalretecFinderView.ListViewHeader.foramt },
            { "HeaderDate", TalretecFinderView.ListViewHeader.date },
            { "HeaderAuthor", TalretecFinderView.ListViewHeader.author },
            { "HeaderDir", TalretecFinderView.ListViewHeader.path },
        };

        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            TalretecFinderView.ListViewHeader column;
            if (view == null || view.CurListView == null || args.Command == null ||
                !s_Columns.TryGetValue(args.Command.Name, out column))
                return false;

            int index = (int)column;
            view.CurListView.HideColumn(index, !view.CurListView.IsHiddenColumn(index));
            // The context menus are rebuilt so the sort items and header checks follow the columns.
            view.ChangeContextMenu();
            return true;
        }
    }
}
