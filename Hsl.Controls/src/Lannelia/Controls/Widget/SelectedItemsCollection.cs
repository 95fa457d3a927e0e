/*
 * An observable list of tree view items that raises change notifications when members are added or
 * removed.
 */
using System.Collections.ObjectModel;

namespace Lannelia.Controls.Widget
{
    public class SelectedItemsCollection : ObservableCollection<LanneliaThumbnailTreeViewItem>
    {
        public SelectedItemsCollection()
            : base()
        {            
        }
    }
}
