/*
 * Wraps a WPF ImageSource with its size, a free tag and a validity flag.
 */
using System.Windows.Media;

namespace Talretec.Foundation.Interface
{
    public interface ITalretecImage
    {
        ImageSource Source { get; set; }
        double Width { get; }
        double Height { get; }
        object Tag { get; set; }
        bool IsValid { get; set; }
    }
}
