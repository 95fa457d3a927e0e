/*
 * Defines the workspace host that an add-on body can close.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddonWorkspace
    {
        void Close();
    }
}
