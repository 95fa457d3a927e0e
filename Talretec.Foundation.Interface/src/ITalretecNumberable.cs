/*
 * Holds a numeric value together with an IsDontCare flag.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecNumberable
    {
        double Value { get; set; }

        bool IsDontCare { get; set; }
    }
}
