using System.Windows.Controls;
using System.Windows.Documents;

namespace Talretec.Office.Controls.Native
{
    /// <summary>
    /// DicCtrl 위젯의 구현: a read-only rich text box that shows a dictionary entry and lets the
    /// user select and copy from it.
    /// </summary>
    public class DicCtrlImpl : RichTextBox
    {
        public DicCtrlImpl()
        {
            this.IsReadOnly = true;
            this.IsReadOnlyCaretVisible = false;
            this.IsDocumentEnabled = true;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.Document = new FlowDocument();
        }
    }
}
