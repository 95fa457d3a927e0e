using System;

namespace Hwp.Dlg
{
    /// <summary>
    /// A category (row) of the chart data sheet added at Index with its name, or removed there.
    /// </summary>
    public sealed class ChangeCategoryEventArgs : EventArgs
    {
        public ChangeCategoryEventArgs(int index, bool isAddCategory, string categoryString)
        {
            Index = index;
            IsAddCategory = isAddCategory;
            CategoryString = categoryString;
        }

        public int Index { get; private set; }

        public bool IsAddCategory { get; private set; }

        public string CategoryString { get; private set; }
    }
}
