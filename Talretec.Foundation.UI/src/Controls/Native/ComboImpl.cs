using System;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Combo 위젯의 구현
    /// </summary>
    public class ComboImpl : ComboBox, IDisposable
    {
        /// <summary>
        /// The data whose caption the combo shows although it is none of the items
        /// (Combo.SetNoneEditableText); picking an item drops it.
        /// </summary>
        public Data NoneEditData { get; set; }

        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            return new ComboBoxItemImpl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ComboBoxItemImpl;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (this.SelectedIndex >= 0)
                this.NoneEditData = null;
            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// Lets go of the items, for a combo that is thrown away while its owner lives on (a
        /// combo in a list view cell).
        /// </summary>
        public void Dispose()
        {
            this.NoneEditData = null;
            if (this.ItemsSource != null)
                this.ItemsSource = null;
            else
                this.Items.Clear();
        }
    }
}
