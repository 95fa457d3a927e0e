/*
 * Exposes a readable and writable text for controls that carry text.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecTextable
    {
        string Text { get; set; }
    }
}
