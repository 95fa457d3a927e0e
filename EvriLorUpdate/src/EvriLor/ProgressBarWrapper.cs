using System.Windows.Controls;

namespace EvriLor
{
    /// <summary>
    /// The progress bar the update page creates in code and styles with "Progress_Bar".
    /// </summary>
    public class ProgressBarWrapper : ProgressBar
    {
    }
}
