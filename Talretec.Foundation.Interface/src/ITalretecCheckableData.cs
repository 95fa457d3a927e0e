/*
 * Adds a plain two-state checked flag to item data.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecCheckableData : ITalretecData
    {
        bool IsChecked { get; set; }
    }
}
