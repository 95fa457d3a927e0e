using System.Collections.Generic;
using System.Windows.Controls;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The selected item indexes of a list box (List and ListView draw with one).
    /// </summary>
    internal static class ListBoxSelection
    {
        /// <summary>
        /// The indexes of the selected items, in ascending order.
        /// </summary>
        public static IList<int> GetIndexes(ListBox listBox)
        {
            List<int> indexes = new List<int>();
            foreach (object item in listBox.SelectedItems)
            {
                indexes.Add(listBox.Items.IndexOf(item));
            }
            indexes.Sort();
            return indexes;
        }

        /// <summary>
        /// Selects the items at the indexes (the last one only in single selection); indexes out
        /// of range are skipped.
        /// </summary>
        public static void SetIndexes(ListBox listBox, IList<int> indexes)
        {
            listBox.SelectedItems.Clear();
            if (indexes == null) return;
            foreach (int index in indexes)
            {
                if (index < 0 || index >= listBox.Items.Count) continue;
                if (listBox.SelectionMode == SelectionMode.Single) listBox.SelectedIndex = index;
                else listBox.SelectedItems.Add(listBox.Items[index]);
            }
        }
    }
}
