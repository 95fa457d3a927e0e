/*
 * Adds a nullable checked state to controls that issue commands.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecCheckable : ITalretecCommanding
    {
        bool? IsChecked { get; set; }
    }
}
