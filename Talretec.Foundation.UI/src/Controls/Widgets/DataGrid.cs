/*
 * Wraps a WPF DataGrid created on first use with column generation off, and maps its explicit
 * width and height to nullable sizes.
 */
using System.Windows;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A cell grid whose columns and rows the dialog sets through GetImpl().
    /// </summary>
    public class DataGrid : Widget
    {
        private System.Windows.Controls.DataGrid impl;

        public DataGrid(Engine engine)
            : base(engine)
        {
        }

        public double? DefaultWidth
        {
            // An unset (NaN) width reads as null; assigning null leaves the current width
            // unchanged.
            get { return double.IsNaN(GetImpl().Width) ? (double?)null : GetImpl().Width; }
            set { if (value.HasValue) GetImpl().Width = value.Value; }
        }

        public double? DefaultHeight
        {
            // Same mapping as DefaultWidth, for the height.
            get { return double.IsNaN(GetImpl().Height) ? (double?)null : GetImpl().Height; }
            set { if (value.HasValue) GetImpl().Height = value.Value; }
        }

        public System.Windows.Controls.DataGrid GetImpl()
        {
            if (this.impl == null)
            {
                // Columns are not generated from the items, so callers must add them to the
                // returned grid.
                this.impl = new System.Windows.Controls.DataGrid() { AutoGenerateColumns = false };
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
    }
}
