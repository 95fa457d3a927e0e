/*
 * Shows AttrItem rows in a WPF DataGrid that is built on first use, with a read-only caption
 * column and a value column that is not marked read-only. IsGroup and Sort each store their flag
 * and call ApplyView, which rebuilds grouping and sorting on the default collection view of the
 * grid's Items, so both settings are applied again whenever either changes. Rows are added to and
 * cleared from Items directly, not through an ItemsSource.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A two-column grid of named attributes (caption and value), optionally grouped and sorted.
    /// </summary>
    public class AttributeGrid : Widget
    {
        /// <summary>
        /// Created by GetImpl on first use; every member reaches the grid through GetImpl, so
        /// nothing needs to build it beforehand.
        /// </summary>
        private System.Windows.Controls.DataGrid impl;
        private bool isGroup;
        private bool sort;

        public AttributeGrid(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Groups the rows by their Group value.
        /// </summary>
        public bool IsGroup
        {
            get { return this.isGroup; }
            set { this.isGroup = value; ApplyView(); }
        }

        /// <summary>
        /// Sorts the rows by caption.
        /// </summary>
        public bool Sort
        {
            get { return this.sort; }
            set { this.sort = value; ApplyView(); }
        }

        public double? DefaultWidth
        {
            // An unset Width is NaN (auto size) and reads as null; assigning null leaves the
            // current width unchanged, and DefaultHeight behaves the same way.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        /// <summary>
        /// Appends a row.
        /// </summary>
        public void AddItem(AttrItem item)
        {
            GetImpl().Items.Add(item);
        }

        public void Clear()
        {
            GetImpl().Items.Clear();
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private void ApplyView()
        {
            // Both description lists are cleared first, so turning a flag off removes its
            // description and turning it on twice adds no duplicate; with both flags set, rows are
            // grouped by Group and sorted by Caption.
            ICollectionView view = CollectionViewSource.GetDefaultView(GetImpl().Items);
            view.GroupDescriptions.Clear();
            view.SortDescriptions.Clear();
            if (this.isGroup) view.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
            if (this.sort) view.SortDescriptions.Add(new SortDescription("Caption", ListSortDirection.Ascending));
        }

        private System.Windows.Controls.DataGrid GetImpl()
        {
            if (this.impl == null)
            {
                // Columns are defined by hand, headers are hidden, and CanUserAddRows is off so no
                // blank new-row line is shown.
                this.impl = new System.Windows.Controls.DataGrid() { AutoGenerateColumns = false, HeadersVisibility = DataGridHeadersVisibility.None, CanUserAddRows = false };
                this.impl.Columns.Add(new DataGridTextColumn() { Binding = new Binding("Caption"), IsReadOnly = true });
                // One star unit lets the value column take the width left after the caption
                // column.
                this.impl.Columns.Add(new DataGridTextColumn() { Binding = new Binding("Data"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
            }
            return this.impl;
        }
    }
}
