/*
 * Defines a progress widget with minimum, maximum and current values, a text, an indeterminate
 * mode and a stop flag.
 */
using System.Windows;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecProgress : ITalretecWidget
    {
        double Min { get; set; }

        double Max { get; set; }

        double Cur { get; set; }

        string Text { get; set; }

        bool IsIndeterminate { get; set; }

        bool IsStop { get; set; }
    }
}
