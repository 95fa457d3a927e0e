/*
 * Observable list of HslMemoItem objects; adds, removes and resets raise CollectionChanged for
 * bound views.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using System.Windows;
using System.Collections.ObjectModel;

namespace Hsl.Controls.ViewModel
{
    public class HslMemoTreeViewCtrlItems : ObservableCollection<HslMemoItem>
    {
        public HslMemoTreeViewCtrlItems() : base()
        {
        }
    }
}
