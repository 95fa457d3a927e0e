using System;
using System.Collections.Generic;

namespace Hwp.Dlg
{
    /// <summary>
    /// The series (column) at Index of the chart data sheet was deleted; the column labels are
    /// those that remain.
    /// </summary>
    public sealed class DelSeriesEventArgs : EventArgs
    {
        public DelSeriesEventArgs(int index, List<string> listColLabels)
        {
            Index = index;
            ListColLabels = listColLabels;
        }

        public int Index { get; private set; }

        public List<string> ListColLabels { get; private set; }
    }
}
