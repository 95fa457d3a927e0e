/*
 * Defines the shared body contract carrying a settable frame engine.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecCommonBody
    {
        ITalretecFrameEngine FrameEngine { get; set; }
    }
}
