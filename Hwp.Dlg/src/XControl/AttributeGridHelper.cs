using Talretec.Controls.Widgets;

namespace Hwp.XControl
{
    /// <summary>
    /// The grid's items as the helper looks them up: by count, and by group and caption.
    /// </summary>
    public partial class AttributeGridHelper
    {
        private System.Windows.Controls.ItemsControl GetItemsControl()
        {
            return m_Grid.GetNativeImpl() as System.Windows.Controls.ItemsControl;
        }

        public int GetItemCount()
        {
            System.Windows.Controls.ItemsControl items = GetItemsControl();
            return items != null ? items.Items.Count : 0;
        }

        /// <summary>
        /// The first item of the group with the caption, or null.
        /// </summary>
        public AttrItem GetItem(string group, string caption)
        {
            System.Windows.Controls.ItemsControl items = GetItemsControl();
            if (items == null)
                return null;
            foreach (object o in items.Items)
            {
                AttrItem item = o as AttrItem;
                if (item != null && item.Group == group && item.Caption == caption)
                    return item;
            }
            return null;
        }
    }
}
