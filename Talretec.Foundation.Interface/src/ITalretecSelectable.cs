/*
 * Exposes an identifier and a selected index for selectable controls.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecSelectable
    {
        int SelectedIndex { get; set; }

        string Id { get; }

    }
}
