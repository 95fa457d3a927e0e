/*
 * Defines a context menu view that can be opened or closed.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecContextMenu : ITalretecView
    {
        bool IsOpen { get; set; }
    }
}
