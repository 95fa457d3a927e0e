using System;
using System.Collections.Generic;

namespace Hwp.Dlg
{
    /// <summary>
    /// A series (column) named SeriesName was inserted at Index of the chart data sheet; the
    /// column labels are all of them after the insertion.
    /// </summary>
    public sealed class AddSeriesEventArgs : EventArgs
    {
        public AddSeriesEventArgs(int index, string seriesName, List<string> listColLabels)
        {
            Index = index;
            SeriesName = seriesName;
            ListColLabels = listColLabels;
        }

        public int Index { get; private set; }

        public string SeriesName { get; private set; }

        public List<string> ListColLabels { get; private set; }
    }
}
