/*
 * Defines a tabular list widget. Each row is an object array found by its row index, and each cell
 * by row and column index. It supports multi-row selection and raises events for commanding,
 * double-click and selection change.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecListView : ITalretecWidget
    {
        /// <summary>
        /// 선택한 행의 index 리스트.
        /// </summary>
        IList<int> SelectedIndexes { get; set; }

        event System.EventHandler Commanding;

        event RoutedEventHandler ItemDbClicked;

        event SelectionChangedEventHandler SelectionChanged;

        object[] GetRow(int index);

        /// <summary>
        /// The row is taken as params, so AddRow(a, b) and AddRow(new object[] { a, b }) both add
        /// the same two cells.
        /// </summary>
        void AddRow(params object[] row);

        void InsertRow(object[] row, int index);

        void RemoveRow(int index);

        void Clear();

        object GetItem(int rowIndex, int colIndex);

        void SetItem(object item, int rowIndex, int colIndex);
    }
}
