using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A widget with a selected position among its items.
    /// </summary>
    public interface ISelectable : ITalretecSelectable
    {
        new int SelectedIndex { get; set; }
    }
}
