using System;
using System.Collections.Generic;

namespace Hwp.Dlg
{
    /// <summary>
    /// Cells of the chart data sheet that the user changed: entry i of each list describes one
    /// cell (row, column, cell type, new text).
    /// </summary>
    public sealed class ChangeSeriesValueEventArgs : EventArgs
    {
        public ChangeSeriesValueEventArgs(List<int> rowIndexes, List<int> colIndexes, List<int> types, List<string> values)
        {
            RowIndexesList = rowIndexes;
            ColIndexesList = colIndexes;
            TypesList = types;
            ValueList = values;
        }

        public List<int> RowIndexesList { get; private set; }

        public List<int> ColIndexesList { get; private set; }

        public List<int> TypesList { get; private set; }

        public List<string> ValueList { get; private set; }
    }
}
