/*
 * Adds a current value, a minimum and a maximum to a number-editable control.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecRangeable :
        ITalretecNumberEditable
    {
        double CurValue { get; set; }
        double Min { get; set; }
        double Max { get; set; }
    }
}
