using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// A small button of a document tab strip or scroll pane (first/previous/next/last sheet,
    /// page up/down).
    /// </summary>
    public class DocumentTabButtonImpl : Button
    {
    }
}
