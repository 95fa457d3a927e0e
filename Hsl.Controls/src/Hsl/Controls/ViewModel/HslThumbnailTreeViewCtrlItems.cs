using System.Collections.ObjectModel;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// The masters of a master/layout thumbnail tree.
    /// </summary>
    public class HslThumbnailTreeViewCtrlItems : ObservableCollection<HslThumbnailTreeItem>
    {
    }
}
