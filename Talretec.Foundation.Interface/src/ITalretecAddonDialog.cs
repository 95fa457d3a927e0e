/*
 * Defines the dialog host contract: a resizable flag and closing.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecAddonDialog
    {
        bool IsResizable { get; set; }
        void Close();
    }
}
