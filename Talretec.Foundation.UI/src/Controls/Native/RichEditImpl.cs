using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// RichEdit 위젯의 구현
    /// </summary>
    public class RichEditImpl : RichTextBox
    {
    }
}
