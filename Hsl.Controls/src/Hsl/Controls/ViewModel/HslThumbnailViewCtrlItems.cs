using System.Collections.ObjectModel;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// The slides of a thumbnail list.
    /// </summary>
    public class HslThumbnailViewCtrlItems : ObservableCollection<HslThumbnailViewCtrlItem>
    {
    }
}
